using System;
using System.Windows.Forms;
using FenveTor.IxvoRa.Meridian.Extensions;
using System.Diagnostics;
using System.ComponentModel.Design;
using FenveTor.IxvoRa.Meridian.Factory;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace FenveTor.IxvoRa.Meridian.Design
{
   /// <summary>
   /// This is a Windows Forms control which represents a page that can be rendered by the BC Extensions Host
   /// application -- such as XPower. This class inherits from UserControl and can be used as a base class for the
   /// UI Extension pages as well as a UserControl in the BC Extensions Design Time Environment.
   /// </summary>
   /// <remarks>
   /// <para>
   /// If you want to have an UI Extension page which does not inherit from this class, you can implement
   /// the <see cref="IBCPage" /> interface on your own. You need to have a default constructor with zero arguments.
   /// You will need to maintain the <see cref="IBCPage.Name" /> property in this case.
   /// </para>
   /// <para>
   /// This class provides an implementation of all the <see cref="IBCPage" /> interface members. However, it does not provide
   /// the UI controls which allow the user to control the Meridian object attributes. The UI
   /// extension page layout needs to be maintained by the derived classes.
   /// </para>
   /// </remarks>
   public partial class BCExtensionPageControl : UserControl, IBCPage
   {
      /// <summary>
      /// One switch is shared by every page instance and every derived page type, since the field
      /// is static.
      /// </summary>
      private static readonly BooleanSwitch TraceSwitch = BCTraceSwitchFactory.CreateInstance<BCExtensionPageControl>();

      private readonly string _traceId;
      private IBCExtensionHost _extensionHost;

      private bool _readOnly = false;

      /// <summary>
      /// Creates a new instance.
      /// </summary>
      public BCExtensionPageControl()
      {
         // Built from the runtime type, so a derived page gets its own prefix, e.g.
         // "[Acme.Pages.NotesPage] ".
         _traceId = "[" + this.GetType().FullName + "] ";
      }

      #region Public API

      /// <summary>
      /// Indicates the host for this UI Extension. Set when the host initializes the page
      /// and cleared when the page releases its data.
      /// </summary>
      /// <exception cref="System.InvalidOperationException">
      /// Thrown when this property is accessed and this object has not been initialized or has already released its data.
      /// </exception>
      [Browsable(false)]
      public IBCExtensionHost ExtensionHost
      {
         // Derived pages may call this only between DataInitialize and DataRelease; outside that
         // window it throws rather than returning null.
         get { ThrowIfNotInitialized(); return _extensionHost; }
      }

      /// <summary>
      /// Checks whether this instance has been initialized and has not released its data yet.
      /// </summary>
      /// <exception cref="System.InvalidOperationException">
      /// Thrown when this instance has not been initialized or has already released its data.
      /// </exception>
      protected virtual void ThrowIfNotInitialized()
      {
         // A null host is the only marker of the uninitialized or released state, so the host must
         // never be set to null outside release().
         if (_extensionHost == null)
         {
            throw new InvalidOperationException(string.Format(Properties.Resources.InvalidOperation_UIExtensionPage_NotInitialized, this.GetType().FullName));
         }
      }

      /// <summary>
      /// Indicates the caption of this page. You are allowed to set it.
      /// </summary>
      [Category("BC Meridian General"), Description("Indicates the caption of the page.")]
      public string Caption
      {
         get { return this.Text; }
         set { this.Text = value; }
      }

      /// <summary>
      /// Indicates the icon for this page. This icon will be displayed next to the caption of this page.
      /// </summary>
      [Category("BC Meridian General"), Description("Indicates the icon for the page. This icon is displayed next to the caption of the page.")]
      public Icon Icon { get; set; }

      /// <summary>
      /// Indicates whether the page is in Edit mode. In Edit mode the user is allowed to edit the data which is displayed on this page.
      /// </summary>
      [Category("BC Meridian General"), Description("Indicates whether the page is in Edit mode and the user is allowed to edit the data that is displayed.")]
      [DefaultValue(false)]
      public bool ReadOnly
      {
         get { return _readOnly; }
         set 
         { 
            // The event fires on every set, even when the value is unchanged, so handlers must
            // tolerate repeated calls with the same value.
            _readOnly = value;
            if (ReadOnlyChanged != null)
            {
               ReadOnlyChanged(this, EventArgs.Empty);
            }
         }
      }

      #endregion

      #region Events

      /// <summary>
      /// This event is raised when the host wants to determine whether this page is to be visible. Set <see cref="System.ComponentModel.CancelEventArgs.Cancel"/>
      /// to <c>true</c> to make the page hidden/invisible.
      /// </summary>
      [Category("BC Meridian General"), Description("Occurs when the host application determines if the page should be displayed.")]
      public event EventHandler<CancelEventArgs> VisibilityCheck;

      /// <summary>
      /// This event is raised when the value of the <see cref="ReadOnly"/> property has changed. UI extension pages that derive
      /// from this class should disable any UI controls that might allow users to modify the state of the object that is
      /// under extension -- when <see cref="ReadOnly"/> is <c>true</c>.
      /// </summary>
      [Category("BC Meridian General"), Description("Occurs when the value of the ReadOnly property changes.")]
      public event EventHandler ReadOnlyChanged;

      /// <summary>
      /// This event is raised when the host requests the page to validate its data.
      /// </summary>
      [Category("BC Meridian General"), Description("Occurs when the host application requests the page to validate its data.")]
      public event EventHandler<PageDataValidateEventArgs> DataValidating;

      /// <summary>
      /// This event is raised when the host is finished with data validation.
      /// </summary>
      [Category("BC Meridian General"), Description("Occurs when the host application is finished with data validation.")]
      public event EventHandler DataValidated;

      /// <summary>
      /// This event is raised when the host initializes the UI Extension page.
      /// </summary>
      [Category("BC Meridian General"), Description("Occurs when the page is initializing data.")]
      public event EventHandler<InitializeEventArgs> DataInitialize;

      /// <summary>
      /// This event is raised when the host asks the UI Extension page to release its data.
      /// </summary>
      [Category("BC Meridian General"), Description("Occurs when the page is releasing data.")]
      public event EventHandler DataRelease;

      /// <summary>
      /// This event is raised when the UI Extension page needs to display itself.
      /// </summary>
      [Category("BC Meridian General"), Description("Occurs when the page is displayed.")]
      public event EventHandler<PageShowEventArgs> Shown;

      /// <summary>
      /// This event is raised each time a UI Extension page hides.
      /// </summary>
      [Category("BC Meridian General"), Description("Occurs when the page is hidden.")]
      public event EventHandler Hidden;

      #endregion

      #region Deprecated Events and Properties

      /// <summary>
      /// This event is deprecated and is no longer raised. Use "DataInitialize" event instead.
      /// </summary>
      [Category("BC Meridian Obsolete")]
      [Description(@"This event is deprecated. Use ""DataInitialize"" event.")]
      [Obsolete(@"This event is deprecated. Use ""DataInitialize"" event.", true)]
      public event EventHandler InitWithData;

      /// <summary>
      /// This event is deprecated and is no longer raised. Use "DataRelease" event instead.
      /// </summary>
      [Category("BC Meridian Obsolete")]
      [Description(@"This event is deprecated. Use ""DataRelease"" event.")]
      [Obsolete(@"This event is deprecated. Use ""DataRelease"" event.", true)]
      public event EventHandler ReleaseData;

      /// <summary>
      /// This event is deprecated and is no longer raised. Use "ReadOnlyChanged" event and "ReadOnly" property instead.
      /// </summary>
      [Category("BC Meridian Obsolete")]
      [Description(@"This event is deprecated. Use ""ReadOnlyChanged"" event and ""ReadOnly"" property.")]
      [Obsolete(@"This event is deprecated. Use ""ReadOnlyChanged"" event and ""ReadOnly"" property.", true)]
      public event EventHandler SetEditMode;

      /// <summary>
      /// This property is deprecated and is not used anymore. Use "DataValidating" event instead.
      /// </summary>
      [Category("BC Meridian Obsolete")]
      [Description(@"This property is deprecated. Use ""DataValidating"" event.")]
      [Obsolete(@"This property is deprecated. Use ""DataValidating"" event.", true)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool CanApply { get; set; }

      /// <summary>
      /// This event is deprecated and is no longer raised. Use "DataValidated" event instead.
      /// </summary>
      [Category("BC Meridian Obsolete")]
      [Description(@"This event is deprecated. Use ""DataValidated"" event.")]
      [Obsolete(@"This event is deprecated. Use ""DataValidated"" event.", true)]
      public event EventHandler ApplyChanges;

      /// <summary>
      /// This event is deprecated and is no longer raised. Use "Shown" event instead.
      /// </summary>
      [Category("BC Meridian Obsolete")]
      [Description(@"This event is deprecated. Use ""Shown"" event.")]
      [Obsolete(@"This event is deprecated. Use ""Shown"" event.", true)]
      public event EventHandler OnShow;

      /// <summary>
      /// This event is deprecated and is no longer raised. Use "Hidden" event instead.
      /// </summary>
      [Category("BC Meridian Obsolete")]
      [Description(@"This event is deprecated. Use ""Hidden"" event.")]
      [Obsolete(@"This event is deprecated. Use ""Hidden"" event.", true)]
      public event EventHandler OnHide;

      /// <summary>
      /// This property is deprecated and is not used anymore. Use "DataValidating" event instead.
      /// </summary>
      [Category("BC Meridian Obsolete")]
      [Description(@"This property is deprecated. Use ""DataValidating"" event.")]
      [Obsolete(@"This property is deprecated. Use ""DataValidating"" event.", true)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool PageHandlesErrors { get; set; }

      #endregion

      #region Interface <IBCPage> implementation

      /// <summary>
      /// The host is stored before DataInitialize is raised, so handlers can already read
      /// ExtensionHost.
      /// </summary>
      void IBCPage.OnDataInitialize(IBCExtensionHost extensionHost)
      {
         try
         {
            _extensionHost = extensionHost;

            EventHandler<InitializeEventArgs> handler;
            // Copying the delegate to a local first keeps the null check and the call on the same
            // instance, even if a handler is removed in between.
            if (null != (handler = this.DataInitialize))
            {
               handler(this, new InitializeEventArgs(extensionHost));
            }
         }
         catch
         {
            // If a handler throws, the host reference is cleared again so the page is not left
            // half-initialized, and the exception still reaches the host.
            release();
            throw;
         }
      }

      /// <summary>
      /// The release runs in finally, so the host is cleared even when a DataRelease handler
      /// throws; handlers can still read ExtensionHost while they run.
      /// </summary>
      void IBCPage.OnDataRelease()
      {
         try
         {
            EventHandler handler;
            if (null != (handler = this.DataRelease))
            {
               handler(this, EventArgs.Empty);
            }
         }
         finally
         {
            release();
         }
      }

      private void release()
      {
         _extensionHost = null;
      }

      /// <summary>
      /// With no VisibilityCheck subscriber, the page is always visible; only a handler that sets
      /// Cancel hides it.
      /// </summary>
      bool IBCPage.Visible
      {
         get 
         { 
            EventHandler<CancelEventArgs> handler;
            bool visible = true;
            if (null != (handler = this.VisibilityCheck))
            {
               // Every subscriber shares this one args object, so the last handler to touch Cancel
               // decides the result.
               CancelEventArgs data = new CancelEventArgs();
               handler(this, data);
               visible = !data.Cancel;
            }
            return visible; 
         }
      }

      /// <summary>
      /// Without a subscriber, validation passes and handleError keeps the value the host passed
      /// in.
      /// </summary>
      bool IBCPage.OnDataValidating(ref bool handleError)
      {
         EventHandler<PageDataValidateEventArgs> handler;
         if (null != (handler = this.DataValidating))
         {
            PageDataValidateEventArgs args = new PageDataValidateEventArgs();
            handler(this, args);
            // handleError is written back before the result is returned, so the host receives both
            // outcomes from the same args object.
            handleError = args.HandleError;
            // Cancel means that validation failed, so the result is inverted: true means the data
            // is valid.
            return !args.Cancel;
         }
         return true;
      }

      void IBCPage.OnDataValidated()
      {
         EventHandler handler;
         if (null != (handler = this.DataValidated))
         {
            handler(this, EventArgs.Empty);
         }
      }

      void IBCPage.OnShow(bool firstShow)
      {
         EventHandler<PageShowEventArgs> handler;
         if (null != (handler = this.Shown))
         {
            handler(this, new PageShowEventArgs(firstShow));
         }
      }

      /// <summary>
      /// Focusing the control itself leaves it to the page to move focus to a particular child
      /// control.
      /// </summary>
      void IBCPage.OnFocus()
      {
         this.Focus();
      }

      void IBCPage.OnHide()
      {
         EventHandler handler;
         if (null != (handler = this.Hidden))
         {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// The interface members below forward to the public members, so the host and the designer
      /// always see the same values.
      /// </summary>
      Icon IBCPage.Icon
      {
         get { return this.Icon; }
      }

      /// <summary>
      /// The host can only set ReadOnly through the interface, and this goes through the public
      /// setter so ReadOnlyChanged is raised.
      /// </summary>
      bool IBCPage.ReadOnly
      {
         set { this.ReadOnly = value; }
      }

      string IBCPage.Name
      {
         get { return this.Name; }
      }
      #endregion
   }
}
