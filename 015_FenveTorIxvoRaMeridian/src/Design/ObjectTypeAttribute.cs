using System;

namespace FenveTor.IxvoRa.Meridian.Design
{
    /// <summary>
    /// Representa o nome de um tipo de objeto.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class ObjectTypeAttribute : Attribute
    {
        /// <summary>
        /// Obtém ou define o nome do tipo de objeto.
        /// </summary>
        /// <value>O nome do tipo de objeto.</value>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Instancia um novo objeto do tipo <see cref="ObjectTypeAttribute" />.
        /// </summary>
        /// <param name="name">O nome do tipo de objeto.</param>
        public ObjectTypeAttribute(string name)
        {
            // Name is stored exactly as given, with no null or empty check. The attribute can only
            // be placed on fields within this assembly.
            this.Name = name;
        }
    }
}
