namespace FenveTor.IxvoRa.Meridian
{
	using System;

	/// <summary>
	/// Represents a COM object tracer. 
	/// </summary>
	public interface IComTracer : IDisposable
	{
		/// <summary>
		/// Objects added here are disposed together by DisposeObjects.
		/// </summary>
		void Add(IDisposable anObject);
		void Remove(IDisposable anObject);
		Boolean Contains(IDisposable anObject);
		Int32 Count { get; }
		void DisposeObjects();
	}
}
