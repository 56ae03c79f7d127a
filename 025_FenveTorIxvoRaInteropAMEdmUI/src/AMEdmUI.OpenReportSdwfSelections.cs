#pragma warning disable 108
#pragma warning disable 114

namespace FenveTor.IxvoRa.Interop.AMEdmUI {
	
	
	/// <summary>
	/// Classe AMOpenClass.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.GuidAttribute("3A1F37E4-ADC3-410C-A528-AA65CE1847A4")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate))]
	public class AMOpenClass : AMOpen, IAMOpenUI, IAMOpenNavigate, IAMOpenLic {

		/// <summary>
		/// Passes the window handle and the flags as plain 32-bit integers and hands each object
		/// argument over as an IDispatch pointer. The BSTR the COM side returns is copied into a
		/// managed string, and the marshaler then frees the BSTR.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		public virtual extern string FileDlg(
			[System.Runtime.InteropServices.In()] int hWnd, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpVaultLink, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpServices, 
			[System.Runtime.InteropServices.In()] int lFlags);
		

		/// <summary>
		/// Takes the same first four arguments as FileDlg plus a fifth string. The marshaler copies
		/// lpszFiler into a BSTR that lasts only for the duration of the call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		public virtual extern string GetSaveOpenFileName(
			[System.Runtime.InteropServices.In()] int hWnd, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpVaultLink, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpServices, 
			[System.Runtime.InteropServices.In()] int Flags, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string lpszFiler);
		

		/// <summary>
		/// Returns nothing, and the declaration has no PreserveSig. As with every member here, a
		/// failure HRESULT from the COM side therefore reaches managed code as an exception rather
		/// than as a return value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		public virtual extern void Navigate(
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDocID);
		

		/// <summary>
		/// The signature reports no result. The only outcome a caller can observe from this
		/// declaration is whether the call returns normally or throws.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		public virtual extern void CheckOfficeLicense(
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPathCode, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpVaultLink);
		

		/// <summary>
		/// Marshals bstrPathCode as a BSTR that lasts only for the call. Nothing comes back except
		/// a failure HRESULT, which is turned into an exception.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		public virtual extern void SetPatchCode(
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPathCode);
	}
}

namespace FenveTor.IxvoRa.Interop.AMEdmUI {
	
	
	/// <summary>
	/// Classe AMReportUIClass.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.GuidAttribute("EC07E7C7-35CF-4D0D-A036-E6C1BF4C499A")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate))]
	public class AMReportUIClass : IAMReportUI2, AMReportUI, IAMReportUI {

		/// <summary>
		/// Public Init, carrying DispId 1 so that late-bound IDispatch callers reach it by that ID.
		/// The explicit IAMReportUI.Init further down has the same three IDispatch parameters and
		/// is reached only through an IAMReportUI-typed reference.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		public virtual extern void Init(
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpReport, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpRepository, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpAMServices);
        
        /// <summary>
        /// Explicit implementation, so ScriptHost is visible only through an IAMReportUI-typed
        /// reference and not on the class itself. Both accessors move the value as an IDispatch
        /// pointer.
        /// </summary>
        extern object IAMReportUI.ScriptHost {
			// The getter wraps the returned IDispatch pointer in a runtime-callable wrapper, so
			// the caller receives an object rather than a raw pointer.
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
			// The setter hands the assigned object to the COM side as an IDispatch pointer. The In
			// attribute means nothing is copied back into the caller's reference.
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			set;
		}

		/// <summary>
		/// Returns an IDispatch-backed object and also writes CloneID through the out parameter.
		/// The caller must pass a variable and can read the ID only after the call returns.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispIdAttribute(1610809344)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		public virtual extern object GetScriptClone(out int CloneID);

		/// <summary>
		/// Sends Exp as a BSTR and receives a VARIANT, which the marshaler turns into the managed
		/// type matching its variant type. An integer VARIANT becomes a boxed int, a BSTR becomes a
		/// string and an empty VARIANT becomes null, so callers must test the runtime type of the
		/// returned object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispIdAttribute(1610809345)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
		public virtual extern object EvaluateExp(
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Exp);

		/// <summary>
		/// Reached only through an IAMReportUI reference. Calls made on the class type itself bind
		/// to the public Init with DispId 1 instead.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		extern void FenveTor.IxvoRa.Interop.AMEdmUI.IAMReportUI.Init([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpReport, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpRepository, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpAMServices);
		
		/// <summary>
		/// Only a setter is declared, so through IAMReportUI the count can be assigned, but code
		/// that reads it does not compile.
		/// </summary>
		extern int FenveTor.IxvoRa.Interop.AMEdmUI.IAMReportUI.DocumentCount {
			// The int is passed by value with no conversion.
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			set;
		}
		
		/// <summary>
		/// Write-only like DocumentCount. The assigned string goes to the COM object as a BSTR, and
		/// nothing can be read back through this property.
		/// </summary>
		extern string FenveTor.IxvoRa.Interop.AMEdmUI.IAMReportUI.FileName {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// Read-only, the reverse of DocumentCount: the record can be fetched as an
		/// IDispatch-backed object but not assigned.
		/// </summary>
		extern object FenveTor.IxvoRa.Interop.AMEdmUI.IAMReportUI.ReportRecord {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
		}
		
		/// <summary>
		/// Write-only string, marshaled as a BSTR in the same way as FileName.
		/// </summary>
		extern string FenveTor.IxvoRa.Interop.AMEdmUI.IAMReportUI.Format
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// The IAMReportUI2 slots of the members it redeclares from IAMReportUI; each reaches the
		/// same COM object as its IAMReportUI counterpart above.
		/// </summary>
		extern object FenveTor.IxvoRa.Interop.AMEdmUI.IAMReportUI2.ScriptHost {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			set;
		}
		
		/// <summary>
		/// Same write-only shape as the IAMReportUI version, so code holding either interface can
		/// set the count but neither can read it.
		/// </summary>
		extern int FenveTor.IxvoRa.Interop.AMEdmUI.IAMReportUI2.DocumentCount {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			set;
		}
		
		/// <summary>
		/// Write-only through IAMReportUI2 as well. The assigned string crosses as a BSTR.
		/// </summary>
		extern string FenveTor.IxvoRa.Interop.AMEdmUI.IAMReportUI2.FileName {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// Get-only here too, so IAMReportUI2 adds no way to assign ReportRecord.
		/// </summary>
		extern object FenveTor.IxvoRa.Interop.AMEdmUI.IAMReportUI2.ReportRecord {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
		}
		
		/// <summary>
		/// Write-only, matching the IAMReportUI Format property and its BSTR marshaling.
		/// </summary>
		extern string FenveTor.IxvoRa.Interop.AMEdmUI.IAMReportUI2.Format
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
	}
}

namespace FenveTor.IxvoRa.Interop.AMEdmUI {
	
	
	/// <summary>
	/// Enum AMSCRIPTEVENTS_FLAGS.
	/// </summary>
	public enum AMSCRIPTEVENTS_FLAGS {
		
		/// <summary>
		/// AMSEF_SDWFEvents.
		/// </summary>
		AMSEF_SDWFEvents = 1,
		
		/// <summary>
		/// AMSEF_CWFEvents.
		/// </summary>
		AMSEF_CWFEvents = 2,
		
		/// <summary>
		/// AMSEF_QuickChangeEvents.
		/// </summary>
		AMSEF_QuickChangeEvents = 4,
		
		/// <summary>
		/// AMSEF_ChangeDocTypeEvents.
		/// </summary>
		AMSEF_ChangeDocTypeEvents = 8,
		
		/// <summary>
		/// AMSEF_RenameEvents.
		/// </summary>
		AMSEF_RenameEvents = 16,
		
		/// <summary>
		/// AMSEF_PrjWFEvents.
		/// </summary>
		AMSEF_PrjWFEvents = 32,
		
		/// <summary>
		/// AMSEF_MoveEvents.
		/// </summary>
		AMSEF_MoveEvents = 64,
		
		/// <summary>
		/// AMSEF_ChangeFolderTypeEvents.
		/// </summary>
		AMSEF_ChangeFolderTypeEvents = 128,
		
		/// <summary>
		/// AMSEF_NewWizardEvents.
		/// </summary>
		AMSEF_NewWizardEvents = 256,
		
		/// <summary>
		/// AMSEF_HybridEvents.
		/// </summary>
		AMSEF_HybridEvents = 512,
		
		/// <summary>
		/// AMSEF_DocRefEvents.
		/// </summary>
		AMSEF_DocRefEvents = 1024,
	}
}

namespace FenveTor.IxvoRa.Interop.AMEdmUI {
	
	
	/// <summary>
	/// Classe AMSDWFExtenderClass.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.GuidAttribute("9FB587F6-18FC-4AC3-8488-787647F815B1")]
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate))]
	public class AMSDWFExtenderClass : AMSDWFExtender, IAMSDWFExtender, IAMSDWFExtender2 {

		/// <summary>
		/// Init.
		/// </summary>
		/// <param name="Document">Parâmetro de entrada: Document.</param>
		/// <param name="ParentWindow">Parâmetro de entrada opcional: ParentWindow.</param>
		/// <param name="Services">Parâmetro de entrada opcional: Services.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		public virtual extern void Init(
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentWorkFlow Document, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(0)] int ParentWindow, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.CompilerServices.IDispatchConstant()] object Services);

		/// <summary>
		/// ChangeState.
		/// </summary>
		/// <param name="TargetState">Parâmetro de entrada: TargetState.</param>
		/// <param name="Comment">Parâmetro de entrada: Comment.</param>
		/// <param name="Person">Parâmetro de entrada: Person.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		public virtual extern void ChangeState(
			[System.Runtime.InteropServices.In()] FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES TargetState, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Comment, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Person);

		/// <summary>
		/// ChangeToDoPerson.
		/// </summary>
		/// <param name="Person">Parâmetro de entrada: Person.</param>
		/// <param name="Comment">Parâmetro de entrada: Comment.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		public virtual extern void ChangeToDoPerson(
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Person, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Comment);

		/// <summary>
		/// ChangeManager.
		/// </summary>
		/// <param name="Person">Parâmetro de entrada: Person.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		public virtual extern void ChangeManager(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Person);
		
		/// <summary>
		/// Revoke.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		public virtual extern void Revoke();

		/// <summary>
		/// The IAMSDWFExtender2 slot for Init, reached only through an IAMSDWFExtender2 reference.
		/// It keeps the same optional parameters, so a caller that omits them gets ParentWindow 0,
		/// and Services is marked with a null IDispatch constant as its default.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		extern void FenveTor.IxvoRa.Interop.AMEdmUI.IAMSDWFExtender2.Init([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentWorkFlow Document, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(0)] int ParentWindow, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.CompilerServices.IDispatchConstant()] object Services);
		
		/// <summary>
		/// TargetState crosses as the underlying integer value of the DWF_STATES enum, and the two
		/// strings cross as BSTRs in the order Comment, then Person.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		extern void FenveTor.IxvoRa.Interop.AMEdmUI.IAMSDWFExtender2.ChangeState([System.Runtime.InteropServices.In()] FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES TargetState, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Comment, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Person);
		
		/// <summary>
		/// Takes Person before Comment, the reverse of ChangeState's order. Positional argument
		/// lists therefore cannot be copied between the two methods unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		extern void FenveTor.IxvoRa.Interop.AMEdmUI.IAMSDWFExtender2.ChangeToDoPerson([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Person, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Comment);
		
		/// <summary>
		/// Reachable only through IAMSDWFExtender2. It has the same single BSTR parameter as the
		/// public ChangeManager above.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		extern void FenveTor.IxvoRa.Interop.AMEdmUI.IAMSDWFExtender2.ChangeManager([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Person);
		
		/// <summary>
		/// Takes no arguments and returns nothing, so a failure HRESULT, surfacing as an exception,
		/// is the only outcome the signature exposes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		extern void FenveTor.IxvoRa.Interop.AMEdmUI.IAMSDWFExtender2.Revoke();
		
		/// <summary>
		/// RunChangeStateWizard.
		/// </summary>
		/// <param name="TargetState">Parâmetro de entrada: TargetState.</param>
		/// <param name="Flags">Parâmetro de entrada: Flags.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		public virtual extern void RunChangeStateWizard(
			[System.Runtime.InteropServices.In()] FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES TargetState, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int Flags);
	}
}

namespace FenveTor.IxvoRa.Interop.AMEdmUI {
	
	
	/// <summary>
	/// Enum AMSELSCTL_EVENTDISPIDS.
	/// </summary>
	public enum AMSELSCTL_EVENTDISPIDS {
		
		/// <summary>
		/// AMSELSCTL_EDID_ONLISTEMPTY.
		/// </summary>
		AMSELSCTL_EDID_ONLISTEMPTY = 1,
		
		/// <summary>
		/// AMSELSCTL_EDID_ONLISTDBLCLK.
		/// </summary>
		AMSELSCTL_EDID_ONLISTDBLCLK = 2,
		
		/// <summary>
		/// AMSELSCTL_EDID_ONLISTITEMCHANGED.
		/// </summary>
		AMSELSCTL_EDID_ONLISTITEMCHANGED = 3,
	}
}

namespace FenveTor.IxvoRa.Interop.AMEdmUI {
	
	
	/// <summary>
	/// Enum AMSELSCTL_EVENTFLAGS.
	/// </summary>
	public enum AMSELSCTL_EVENTFLAGS {
		
		/// <summary>
		/// AMSELSCTL_ITEM_NORMAL.
		/// </summary>
		AMSELSCTL_ITEM_NORMAL = 0,
		
		/// <summary>
		/// AMSELSCTL_ITEM_LOCKED.
		/// </summary>
		AMSELSCTL_ITEM_LOCKED = 1,
	}
}

namespace FenveTor.IxvoRa.Interop.AMEdmUI {
	
	
	/// <summary>
	/// Enum AMSELUI_FILTER.
	/// </summary>
	public enum AMSELUI_FILTER {
		
		/// <summary>
		/// AMSELUI_FILTER_NONE.
		/// </summary>
		AMSELUI_FILTER_NONE = 0,
		
		/// <summary>
		/// AMSELUI_FILTER_STATIC.
		/// </summary>
		AMSELUI_FILTER_STATIC = 1,
		
		/// <summary>
		/// AMSELUI_FILTER_DYNAMIC.
		/// </summary>
		AMSELUI_FILTER_DYNAMIC = 2,
	}
}
