/*
 * Wraps a native briefcase for scripts, exposing archiving, transmittal-sheet generation, path and
 * template settings, and named properties. The mail message and transmittal document it returns
 * are wrapped through Metadata.GetWrapper, and a null native value gives null rather than a
 * wrapper. Properties goes through a nested collection that reads and writes the same native
 * briefcase.
 */
using FenveTor.IxvoRa.Interop.AMAutoSO;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using As = FenveTor.IxvoRa.Interop.AMAutoSO;
using System.ComponentModel;

namespace FenveTor.IxvoRa.Meridian.Scripting
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Integrating with Interop requires extensive use of multiple classes.")]
	public class BCSBriefcase : BCScriptObject
	{
		readonly IASBriefCase _theBriefcase;

		/// <summary>
		/// ThrowIfDisposed runs before the native briefcase is handed out, so members that use this
		/// property check disposal first.
		/// </summary>
		internal IASBriefCase TheBriefcase
		{
			get
			{
				ThrowIfDisposed();
				return _theBriefcase;
			}
		}

		/// <summary>
		/// The constructor is private, so other types cannot call it in source. The wrapped object
		/// is kept as given with no interface query, and Properties is set here so it is never
		/// null.
		/// </summary>
		BCSBriefcase(IASBriefCase objectToWrap, BCSMetadata metadata) : base(objectToWrap, metadata)
		{
			_theBriefcase = objectToWrap;
			Properties = new BriefcasePropertyCollection(this);
		}

		public string Archive()
		{
			return TheBriefcase.Archive();
		}

		public void GenerateTransmittalSheet()
		{
			// Passes an empty template name rather than null.
			GenerateTransmittalSheet(string.Empty);
		}

		public void GenerateTransmittalSheet(string templateName)
		{
			TheBriefcase.GenerateTransmittalSheet(templateName);
		}

		public BCSMailMessage MailMessage
		{
			get
			{
				var nativeMail = TheBriefcase.MailMessage;

				// Returns null before GetWrapper would see a null native message; Transmittal
				// below does the same.
				if (nativeMail == null)
					return null;

				return Metadata.GetWrapper<BCSMailMessage>(nativeMail);
			}
		}

		public string Path
		{
			get
			{
				return TheBriefcase.Path;
			}
			set
			{
				TheBriefcase.Path = value;
			}
		}

		public string TemplateName
		{
			get
			{
				return TheBriefcase.TemplateName;
			}
			set
			{
				TheBriefcase.TemplateName = value;
			}
		}

		public BCSDocument Transmittal
		{
			get
			{
				var native = TheBriefcase.Transmittal;

				if (native == null)
					return null;

				return Metadata.GetWrapper<BCSDocument>(native);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Obsolete("This property is deprecated. Use the \"Properties\" property.", true)]
		public object Property
		{
			// Obsolete with error set blocks compile-time use; late-bound access throws
			// NotSupportedException.
			get { throw new System.NotSupportedException(); }
			set { throw new System.NotSupportedException(); }
		}

		public BriefcasePropertyCollection Properties
		{
			get;
			private set;
		}

		public sealed class BriefcasePropertyCollection
		{
			readonly BCSBriefcase _briefcase;

			internal BriefcasePropertyCollection(BCSBriefcase briefcase)
			{
				if (briefcase == null)
					throw new System.ArgumentNullException("briefcase");

				_briefcase = briefcase;
			}

			public object this[string name]
			{
				get
				{
					return _briefcase.TheBriefcase.get_Property(name);
				}
				set
				{
					// The value is passed by ref, as set_Property takes it. Each access goes back
					// through TheBriefcase and its disposal check, with nothing cached here.
					_briefcase.TheBriefcase.set_Property(name, ref value);
				}
			}
		}
	}
}
