using System;

namespace FenveTor.IxvoRa.Meridian.Design
{
    /// <summary>
    /// Representa os dados do evento de validação dos dados passados para uma página HTML gerada por <see cref="BCExtensionPage" />.
    /// </summary>
    public class PageDataValidateEventArgs : EventArgs
    {
        /// <summary>
        /// Obtém ou define se a validação foi cancelada.
        /// </summary>
        /// <value>
        /// True se a validação foi cancelada, False se não.
        /// </value>
        public bool Cancel
        {
            get;
            set;
        }

        /// <summary>
        /// Obtém ou define se o componente deverá ser considerado que trata os erros de forma automática.
        /// </summary>
        /// <value>
        /// True se o componente deverá ser considerado que trata os erros de forma automática, False se não.
        /// </value>
        public bool HandleError
        {
            get;
            set;
        }

        /// <summary>
        /// Instancia um novo objeto do tipo <see cref="PageDataValidateEventArgs" />.
        /// </summary>
        public PageDataValidateEventArgs() : this(false, false)
        {
        }

        /// <summary>
        /// Instancia um novo objeto do tipo <see cref="PageDataValidateEventArgs" />.
        /// </summary>
        /// <param name="handleError">True se o componente deverá ser considerado que trata os erros de forma automática, False se não.</param>
        /// <param name="cancel">True se a validação foi cancelada, False se não.</param>
        public PageDataValidateEventArgs(bool handleError, bool cancel)
        {
            // The parameterless constructor passes false for both, so a fresh instance means
            // neither cancelled nor handled automatically. The parameter order is handleError
            // first, then cancel, which is the reverse of the assignment order here. The two flags
            // are independent, so either can be set without affecting the other.
            this.Cancel = cancel;
            this.HandleError = handleError;
        }
    }
}
