/*
 * Serializable width and height pair with one shared Empty instance, created once in the static
 * constructor.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class Size
    {
        /// <summary>
        /// A single shared instance whose Width and Height start at 0.
        /// </summary>
        public static readonly Size Empty;

        static Size()
        {
            Empty = new Size();
        }



        public Size()
        {
        }

        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }



        [DataMember]
        public int Width
        {
            get;
            set;
        }

        [DataMember]
        public int Height
        {
            get;
            set;
        }

        #region Calcs

        public bool IsEmpty
        {
            get
            {
                // True only when both values are zero, so a size of 0 by 5 is not empty.
                return Width == 0 && Height == 0;
            }
        }

        #endregion

    }

}
