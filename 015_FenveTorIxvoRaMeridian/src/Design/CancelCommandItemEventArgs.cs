using FenveTor.IxvoRa.Meridian.Extensions;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
    /// <summary>
    /// Representa os dados do evento de cancelamento de execução de ação em itens de menu.
    /// </summary>
    public class CancelCommandItemEventArgs : CommandItemEventArgs
    {
        /// <summary>
        /// Obtém ou define se a execução do comando deverá ser cancelada.
        /// </summary>
        /// <value>True se a execução do comando deverá ser cancelada, False se não.</value>
        public bool Cancel { get; set; }


        /// <summary>
        /// Instancia um novo objeto do tipo <see cref="CancelCommandItemEventArgs" />.
        /// </summary>
        /// <param name="currentObject">Objeto do repositório que será utilizado como parâmetro na execução.</param>
        /// <param name="host">Uma instância de <see cref="IBCExtensionHost" /> que deve estar sendo utilizada.</param>
        /// <param name="command">Item do menu de contexto em que a ação será tomada.</param>
        public CancelCommandItemEventArgs(BCRepositoryObject currentObject, IBCExtensionHost host, BCExtensionCommandItem command) : this(currentObject, host, command, false)
        {
        }

        /// <summary>
        /// Instancia um novo objeto do tipo <see cref="CancelCommandItemEventArgs" />.
        /// </summary>
        /// <param name="currentObject">Objeto do repositório que será utilizado como parâmetro na execução.</param>
        /// <param name="host">Uma instância de <see cref="IBCExtensionHost" /> que deve estar sendo utilizada.</param>
        /// <param name="command">Item do menu de contexto em que a ação será tomada.</param>
        /// <param name="cancel">True se a execução do comando deverá ser cancelada, False se não.</param>
        public CancelCommandItemEventArgs(BCRepositoryObject currentObject, IBCExtensionHost host, BCExtensionCommandItem command, bool cancel) : base(currentObject, host, command)
        {
            // The three-argument constructor passes false here, so a menu item event starts out
            // not cancelled. The object, host and command item all go to the base class; only the
            // cancel flag is kept here. Handlers sharing one instance can overwrite each other's
            // Cancel value.
            this.Cancel = cancel;
        }
    }
}
