using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Security;
using System.Windows.Forms;

namespace FenveTor.IxvoRa.Meridian
{
    /// <summary>
    /// Helpers shared by the wrappers: interface queries, array conversions for VARIANT
    /// arguments, release of COM objects.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The OLE Automation base date (0.0), sent where no moment is meant.
        /// </summary>
        public static readonly DateTime OLEBaseTime = DateTime.FromOADate(0);

        /// <summary>
        /// Gets the interface T of a COM object. An object that lacks it raises a
        /// MeridianException, or gives null when throwIfNotSupported is false.
        /// </summary>
        public static T QueryInterface<T>(this object anObject, bool throwIfNotSupported = true) where T : class
        {
            if (anObject == null)
                return null;
            T result = anObject as T;
            if (result == null && throwIfNotSupported)
            {
                Type type = RemotingServices.IsTransparentProxy(anObject) && RemotingServices.GetRealProxy(anObject) is ComInterceptor
                    ? ((ComInterceptor)RemotingServices.GetRealProxy(anObject)).TargetObject.GetType()
                    : anObject.GetType();
                throw new MeridianException(
                    string.Format("The object of type {0} does not support the interface {1}.", type.FullName, typeof(T).FullName),
                    new InvalidCastException());
            }
            return result;
        }

        public static bool IsComInterfaceSupported(Type interfaceType, object anObject)
        {
            return anObject != null && interfaceType.IsInstanceOfType(anObject);
        }

        /// <summary>
        /// Disposes the wrapper when there is one, else releases the raw COM object.
        /// </summary>
        public static void DisposeOrRelease(IDisposable wrapper, object comObject)
        {
            if (wrapper != null)
            {
                wrapper.Dispose();
                return;
            }
            if (comObject == null)
                return;
            if (RemotingServices.IsTransparentProxy(comObject))
            {
                ComInterceptor interceptor = RemotingServices.GetRealProxy(comObject) as ComInterceptor;
                if (interceptor != null)
                    interceptor.Dispose();
            }
            else if (Marshal.IsComObject(comObject))
            {
                Marshal.ReleaseComObject(comObject);
            }
        }

        /// <summary>
        /// Converts a sequence to an array for a VARIANT argument: an array of the element type,
        /// or with asVariantArray an array of VARIANTs. A null sequence gives null.
        /// </summary>
        public static object[] ConvertCollectionToArray<T>(IEnumerable<T> collection, bool asVariantArray = false)
        {
            if (collection == null)
                return null;
            if (asVariantArray || typeof(T).IsValueType)
                return collection.Cast<object>().ToArray();
            return (object[])(object)collection.ToArray();
        }

        /// <summary>
        /// Converts a VARIANT holding strings (an array, or one string) to a string array.
        /// </summary>
        public static string[] ConvertObjectStringsToArray(object value)
        {
            if (value == null || value is DBNull)
                return new string[0];
            string text = value as string;
            if (text != null)
                return new[] { text };
            IEnumerable items = value as IEnumerable;
            if (items == null)
                return new[] { value.ToString() };
            List<string> result = new List<string>();
            foreach (object item in items)
                result.Add(item == null ? null : item.ToString());
            return result.ToArray();
        }

        /// <summary>
        /// Converts a VARIANT array to an object array.
        /// </summary>
        public static object[] ConvertStringArray(object value)
        {
            if (value == null || value is DBNull)
                return new object[0];
            object[] objects = value as object[];
            if (objects != null)
                return objects;
            Array array = value as Array;
            if (array == null)
                return new[] { value };
            object[] result = new object[array.Length];
            int i = 0;
            foreach (object item in array)
                result[i++] = item;
            return result;
        }

        /// <summary>
        /// Local times are converted to UTC; UTC and the MinValue/MaxValue bounds stay as they are.
        /// </summary>
        public static DateTime ToUniversalTime(DateTime value)
        {
            if (value == DateTime.MinValue || value == DateTime.MaxValue || value.Kind == DateTimeKind.Utc)
                return value;
            return value.ToUniversalTime();
        }

        public static bool GuidTryParse(string text, out Guid result)
        {
            return Guid.TryParse(text, out result);
        }

        /// <summary>
        /// The window handle of the owner as the COM dialogs take it; 0 means no owner.
        /// </summary>
        public static int GetOwnerHandle(IWin32Window owner)
        {
            return owner == null ? 0 : owner.Handle.ToInt32();
        }

        public static object GetIPictureDisp(Icon icon)
        {
            return icon == null ? null : PictureConverter.ToIPictureDisp(icon.ToBitmap());
        }

        public static SecureString ConvertToSecureString(string value)
        {
            if (value == null)
                return null;
            SecureString result = new SecureString();
            foreach (char c in value)
                result.AppendChar(c);
            result.MakeReadOnly();
            return result;
        }

        public static string ConvertToUnsecureString(SecureString value)
        {
            if (value == null)
                return null;
            IntPtr pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        private sealed class PictureConverter : AxHost
        {
            private PictureConverter() : base(string.Empty) { }

            public static object ToIPictureDisp(Image image)
            {
                return GetIPictureDispFromPicture(image);
            }
        }
    }
}
