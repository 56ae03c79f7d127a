using FenveTor.IxvoRa.Meridian.Extensions;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
    /// <summary>
    /// Representa os dados do evento de cancelamento de execução de ação em comandos.
    /// </summary>
    public class CancelCommandEventArgs : CommandEventArgs
    {
        /// <summary>
        /// Obtém ou define se a execução do comando deverá ser cancelada.
        /// </summary>
        /// <value>True se a execução do comando deverá ser cancelada, False se não.</value>
        public bool Cancel { get; set; }

        /// <summary>
        /// Instancia um novo objeto do tipo <see cref="CancelCommandEventArgs" />.
        /// </summary>
        /// <param name="currentObject">Objeto do repositório que será utilizado como parâmetro na execução.</param>
        /// <param name="host">Uma instância de <see cref="IBCExtensionHost" /> que deve estar sendo utilizada.</param>
        public CancelCommandEventArgs(BCRepositoryObject currentObject, IBCExtensionHost host) : this(currentObject, host, false)
        {
        }

        /// <summary>
        /// Instancia um novo objeto do tipo <see cref="CancelCommandEventArgs" />.
        /// </summary>
        /// <param name="currentObject">Objeto do repositório que será utilizado como parâmetro na execução.</param>
        /// <param name="host">Uma instância de <see cref="IBCExtensionHost" /> que deve estar sendo utilizada.</param>
        /// <param name="cancel">True se a execução do comando deverá ser cancelada, False se não.</param>
        public CancelCommandEventArgs(BCRepositoryObject currentObject, IBCExtensionHost host, bool cancel) : base(currentObject, host)
        {
            // The two-argument constructor passes false here, so a command event starts out not
            // cancelled. Cancel stays publicly settable, so any handler can change this value
            // after construction; handlers sharing one instance see each other's writes, and the
            // last one wins.
            this.Cancel = cancel;
        }
    }
}
