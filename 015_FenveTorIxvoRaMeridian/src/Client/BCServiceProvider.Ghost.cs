namespace FenveTor.IxvoRa.Meridian.Client
{
	using AMEdm = FenveTor.IxvoRa.Interop.AMEdm;
	using AMUI = FenveTor.IxvoRa.Interop.AMUI;
	using AMX = FenveTor.IxvoRa.Interop.AMPersistEnv;

	/// <summary>
	/// Wrapper for the <c>AMUI</c>'s service provider.
	/// </summary>
	internal class BCServiceProviderGhost : BCServiceProvider
	{
		/// <summary>
		/// The trace switch is created once and shared by all instances.
		/// </summary>
		private static readonly System.Diagnostics.BooleanSwitch _traceSwitch = FenveTor.IxvoRa.Meridian.Factory.BCTraceSwitchFactory.CreateInstance();

		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		/// <param name="objectToWrap">The raw COM interop object to wrap.</param>
		public BCServiceProviderGhost(AMUI.DAMServiceProvider objectToWrap) : base(objectToWrap)
		{
		}

		/// <summary>
		/// Disposes of this instance's owned resources.
		/// </summary>
		protected override void OnDispose()
		{
			// All objects tracked by the tracer are disposed, and base.OnDispose is not called
			// here.
			this.ObjectTracer.DisposeObjects();
		}
		/// <summary>
		/// Handles the release.
		/// </summary>
		public void Release()
		{
			this.Dispose();
			// Calling the base disposal after Dispose finishes the release that the override of
			// OnDispose skips.
			base.OnDispose();
		}
	}
}
