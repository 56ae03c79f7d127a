using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.Discovery.Data;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web.Script.Serialization;

namespace FenveTor.Supports
{
	/// <summary>
	/// Gets the output format data.
	/// </summary>
	public static class SerializationHelper
	{
		/// <summary>
		/// JavaScriptSerializer instance to serialize and deserialize JSON objects.
		/// </summary>
		public static JavaScriptSerializer JsSerializer
		{
			// gets the serializer instance with MaxValue as MaxJson Length
			get { return new JavaScriptSerializer { MaxJsonLength = Int32.MaxValue }; }
		}

		/// <summary>
		/// Serializes the object data to JSON format using the JavaScriptSerializer class.
		/// </summary>
		/// <typeparam name="TPayload">Type of the output payload.</typeparam>
		/// <param name="data">Data to be serialized.</param>
		/// <returns>JSON serialized string.</returns>
		public static string JsonSerialize<TPayload>(this TPayload data)
		{
			return JsSerializer.Serialize(data);
		}

		/// <summary>
		/// Serializes the object data to JSON format using the JavaScriptSerializer class.
		/// </summary>
		/// <typeparam name="TPayload">Type of the serialized object to be returned.</typeparam>
		/// <param name="json">Json string.</param>
		/// <returns>Desirialized object.</returns>
		public static TPayload JsonDeserialize<TPayload>(this string json)
		{
			if (json == null)
				return default;
			else
				return JsSerializer.Deserialize<TPayload>(json);
		}

		/// <summary>
		/// Serializes the object data to JSON format using the JavaScriptSerializer class.
		/// </summary>
		/// <param name="json">Json string.</param>
		/// <param name="targetType">Target type.</param>
		/// <returns>Desirialized object.</returns>
		public static object JsonDeserialize(this string json, Type targetType)
		{
			if (json == null)
				return null;
			else
				return JsSerializer.Deserialize(json, targetType);
		}

		/// <summary>
		/// Serializes the object data to JSON format using the JavaScriptSerializer class.
		/// </summary>
		/// <param name="data">Data to be serialized.</param>
		/// <returns>JSON serialized string.</returns>
		public static string JsonSerialize(this object data)
		{
			return JsSerializer.Serialize(data);
		}

		/// <summary>
		/// Serializes the object data to bytes.
		/// </summary>
		/// <typeparam name="TPayload">Type of the output payload.</typeparam>
		/// <param name="data">Data to be serialized.</param>
		/// <returns>native serialized bytes.</returns>
		public static byte[] SerializeToBytes<TPayload>(this TPayload data) where TPayload : class
		{
			string xml = XmlSerialize(data);
			// UTF-32 uses four bytes per character; DeserializeFromBytes must decode with the same
			// encoding.
			return Encoding.UTF32.GetBytes(xml);
		}


		/// <summary>
		/// Deserializes the object data from bytes.
		/// </summary>
		/// <typeparam name="TPayload">Type of the output payload.</typeparam>
		/// <param name="bytes">Serialized bytes.</param>
		/// <returns>Desirialized object.</returns>
		public static TPayload DeserializeFromBytes<TPayload>(this byte[] bytes) where TPayload : class
		{
			if (bytes == null) return null;

			return XmlDeserialize<TPayload>(Encoding.UTF32.GetString(bytes));
		}

		/// <summary>
		/// Serializes the object data to XML format using XmlSerializer class.
		/// </summary>
		/// <typeparam name="TPayload">Type of the output payload.</typeparam>
		/// <param name="data">Data to be serialized.</param>
		/// <returns>XML serialized string.</returns>
		public static string XmlSerialize<TPayload>(this TPayload data) where TPayload : class
		{
			return CommonUtilities.Serialize(data);
		}

		/// <summary>
		/// Deserializes the xml string to an object.
		/// </summary>
		/// <typeparam name="TPayload">Type of the serialized object to be returned.</typeparam>
		/// <param name="xml">Serialized string.</param>
		/// <returns>Desirialized object.</returns>
		public static TPayload XmlDeserialize<TPayload>(this string xml) where TPayload : class
		{
			return CommonUtilities.Deserialize<TPayload>(xml);
		}

		/// <summary>
		/// Serializes the data as DataContract .
		/// </summary>
		/// <typeparam name="T">Type of the input data.</typeparam>
		/// <param name="data">Data to be serialized.</param>
		/// <returns>Serialized DataContract string.</returns>
		public static string SerializeDataContract<T>(T data)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				// Allows up to int.MaxValue objects in the graph and resolves known types through
				// SharedTypeResolver; reading must use the same settings.
				DataContractSerializer serializer = new DataContractSerializer(typeof(T), null, int.MaxValue, false, false, null, new SharedTypeResolver());
				serializer.WriteObject(memoryStream, data);
				// The serializer writes UTF-8, so it is decoded back to a string here.
				return Encoding.UTF8.GetString(memoryStream.ToArray());
			}
		}

		/// <summary>
		/// Desserializes the DataContract data type from string.
		/// </summary>
		/// <typeparam name="T">Type of the output data.</typeparam>
		/// <param name="data">Serialized data.</param>
		/// <returns>Deserialized data type.</returns>
		public static T DeserializeDataContract<T>(string data)
		{
			return (T)DeserializeDataContract(data, typeof(T));
		}

		public static object DeserializeDataContract(string data, Type targetType)
		{
			// A null or empty input returns null, which the generic overload's cast turns into
			// default only for reference or nullable types.
			if (string.IsNullOrEmpty(data))
				return null;

			byte[] bytes = Encoding.UTF8.GetBytes(data);
			using (MemoryStream memoryStream = new MemoryStream(bytes))
			{
				DataContractSerializer serializer = new DataContractSerializer(targetType, null, int.MaxValue, false, false, null, new SharedTypeResolver());
				return serializer.ReadObject(memoryStream);
			}
		}

	}
}
