using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace FenveTor.IxvoRa.Interop.AMUI
{
   /// <summary>
   /// Sink object that is advised to the connection point, one for each subscribed handler.
   /// </summary>
   [ ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden) ]
   public sealed class _IAMImageCtrlEvents_SinkHelper : _IAMImageCtrlEvents
   {
      public _IAMImageCtrlEvents_OnDblClickEventHandler m_OnDblClickDelegate;
      public int m_dwCookie;
      /// <summary>
      /// Called by the image control when a double-click fires. Does nothing if no delegate is set.
      /// </summary>
      public void OnDblClick()
      {
         if( this.m_OnDblClickDelegate != null )
            this.m_OnDblClickDelegate.Invoke();
      }
      internal _IAMImageCtrlEvents_SinkHelper()
      {
         this.m_dwCookie = 0;
         this.m_OnDblClickDelegate = null;
      }
   }

   // Instances of this class manages the event wiring of AMImageCtrlClass
   //
   // This implementation supports multiple event receiver sinks
   internal sealed partial class _IAMImageCtrlEvents_EventProvider : IDisposable, _IAMImageCtrlEvents_Event
   {
      // A weak reference to the source object to prevent cycles
      private WeakReference m_wkConnectionPointContainer;
      // A list of event receivers.
      // One event receviver is an instance of _IAMImageCtrlEvents_SinkHelper
      private ArrayList m_aEventSinkHelpers;
      // the _IAMImageCtrlEvents connection point we are talking to.
      private IConnectionPoint m_ConnectionPoint;
      // Initialize the connection point object, and advise the source of this new sink
      private void Init()
      {
         //this method is called by Addxxx so we already have the lock
         IConnectionPoint tmp = null;

         // Get the connection point container from the object holding this
         // connection point.

         IConnectionPointContainer wk_target = (IConnectionPointContainer)m_wkConnectionPointContainer.Target;


         // And find the connection point for the _IAMImageCtrlEvents
         Guid g = new Guid("21F64E44-E604-11D3-8318-00E02944A7CD");
         wk_target.FindConnectionPoint(ref g, out tmp);

         m_ConnectionPoint = (IConnectionPoint)tmp;
         // Allocate the list of sinks
         m_aEventSinkHelpers = new ArrayList();
      }


      // Implemetation of AddOnDblClick
      public void add_OnDblClick(_IAMImageCtrlEvents_OnDblClickEventHandler handler)
      {
         // Locking on this instance serialises add and remove, so Init runs only once and the sink
         // list never changes mid-update.
         Monitor.Enter(this);
         try
         {
            // If this is the first sink to be added, intialize
            // the connection point and advise it of our sink.
            if (m_ConnectionPoint == null)
               this.Init();

            // Create a new sink
            _IAMImageCtrlEvents_SinkHelper helper = new _IAMImageCtrlEvents_SinkHelper();
            // The cookie identifies this advise. Unadvise needs it later.
            int cookie;

            // Register the sink with the connection point, and
            // get back a cookie for it.
            m_ConnectionPoint.Advise(helper, out cookie);
            helper.m_dwCookie = cookie;

            // Store the delegate to be invoke and the cookie
            // in our sink helper object
            helper.m_OnDblClickDelegate = handler;
            // Add our new one to the list of the sink helpers.
            m_aEventSinkHelpers.Add(helper);
         }
         finally
         {
            Monitor.Exit(this);
         }
      }


      // Implementation of RemoveOnDblClick
      public void remove_OnDblClick(_IAMImageCtrlEvents_OnDblClickEventHandler handler)
      {
         Monitor.Enter(this);
         try
         {
            // The list is null before the first add and again after the last remove.
            if (m_aEventSinkHelpers == null)
               return;

            // look for the delegate in our list of delegates to be invoked.
            _IAMImageCtrlEvents_SinkHelper helper;
            int count = m_aEventSinkHelpers.Count;
            // count is read before the loop, which is fine because the loop breaks right after
            // RemoveAt. Only the first matching sink is removed, so a handler added twice needs
            // two removes.
            for (int index = 0; index < count; index++)
            {
               helper = (_IAMImageCtrlEvents_SinkHelper)m_aEventSinkHelpers[index];
               if (helper.m_OnDblClickDelegate != null && helper.m_OnDblClickDelegate.Equals(handler))
               {
                  // This is the one. Remove it from the list and unadvise from the
                  // connnection point
                  m_aEventSinkHelpers.RemoveAt(index);
                  m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                  // if this was the last sink in our list, release our connection point
                  // and null out the ConnectionPoint
                  if (count <= 1)
                  {
                     // Releasing the connection point and nulling it makes the next add call Init
                     // again.
                     Marshal.ReleaseComObject(m_ConnectionPoint);
                     m_ConnectionPoint = null;
                     m_aEventSinkHelpers = null;
                  }
                  break;
               }
            }
         }
         finally
         {
            Monitor.Exit(this);
         }
      }

      /// <summary>
      /// The cast throws InvalidCastException if the object is not a connection point container.
      /// </summary>
      public _IAMImageCtrlEvents_EventProvider(Object objWithConnectionPoints)
      {
         // store a weak reference to the target connectionPointContainer so that
         // no cycles are created.
         this.m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)objWithConnectionPoints, false);
      }

      public void Dispose()
      {
         typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null); // C# cannot call Finalize() directly (CS0245)
         GC.SuppressFinalize(this);
      }
   }
}
