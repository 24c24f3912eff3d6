namespace TorriMex.iBolt.NodeTypes.Mapper
{
	using System;
	using System.ComponentModel.Design;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Runtime.InteropServices;
	using System.Security.Policy;
	using System.Security.Permissions;
	using Microsoft.Win32;
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Designer.Interfaces;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;
	using Microsoft.VisualStudio.OLE.Interop;
	using Microsoft.VisualStudio.Shell.Design;
	using IServiceProvider = System.IServiceProvider;
	using TorriMex.iBolt.MapperNS;
	using TorriMex.iBolt.Classes;

	/// <summary>
	/// Manages a mapper editor instance within Visual Studio.  You should use
	/// VSPackage-specific functionality rather than associating services directly
	/// from Visual Studio in the editor factory instance.
	/// </summary>
	[System.Runtime.InteropServices.Guid("4AE43B71-0EBF-4C43-B831-C58E5978539B")]
	public sealed class iBMapperEditorFactory : IVsEditorFactory, IDisposable
	{
		/// <summary>
		/// Hierarchy property that holds the mapper data of an item.
		/// </summary>
		private const int MapperDataPropertyId = 4097;

		private Package editorPackage = null;
		private ServiceProvider vsServiceProvider = null;

		/// <summary>
		/// Standard constructor for an editor; takes a Visual Studio Package object in.
		/// </summary>
		/// <param name="package">package object</param>
		public iBMapperEditorFactory(iBProjectPackage package)
		{
			Trace.WriteLine(String.Format(CultureInfo.CurrentCulture, "Entering {0} constructor", this.ToString()));
			editorPackage = package;
		}

		/// <summary>
		///  IDispose implement 
		/// </summary>
		public void Dispose()
		{
			// The provider exists only after SetSite, so Dispose checks for null before releasing
			// it.
			if (vsServiceProvider != null)
			{
				vsServiceProvider.Dispose();
			}
		}

		/// <summary>
		/// IVsEditorFactory implement.
		/// </summary>
		/// <param name="psp"></param>
		/// <returns></returns>
		public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
		{
			// Every call to GetService depends on this provider, so it cannot be used before the
			// shell has called SetSite.
			vsServiceProvider = new ServiceProvider(psp);
			return VSConstants.S_OK;

		}

		/// <summary>
		/// Getter service method on Microsoft.VisualStudioShell's ServiceProvider object.
		/// </summary>
		/// <param name="serviceType">Type of service requested.</param>
		/// <returns>An instance of the requested service, or null, if the service isn't found.</returns>
		public object GetService(Type serviceType)
		{
			return vsServiceProvider.GetService(serviceType);
		}

		/// <summary>
		/// IVsEditorFactory implement.
		/// </summary>
		/// <param name="rguidLogicalView"></param>
		/// <param name="pbstrPhysicalView"></param>
		/// <returns>S_OK for a supported view, otherwise E_NOTIMPL</returns>
		public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			// initialize out parameter
			int errorResult = VSConstants.E_NOTIMPL;
			// Every out parameter must be set before any return, so the physical view stays null
			// and E_NOTIMPL is the default result.
			pbstrPhysicalView = null;

			// we support only a single physical view
			if (rguidLogicalView.Equals(VSConstants.LOGVIEWID_Designer) || rguidLogicalView.Equals(VSConstants.LOGVIEWID_Primary))
			{
				// Designer and primary logical views both map to the default null physical view.
				// Any other view, such as code or debugging, falls through and returns E_NOTIMPL.
				errorResult = VSConstants.S_OK;
			}
			return errorResult;
		}

		/// <summary>
		/// IVsEditorFactory implement.
		/// </summary>
		/// <returns>S_OK</returns>
		public int Close()
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// First thing in the designer/editor pane creation
		/// </summary>
		/// <param name="grfCreateDoc"></param>
		/// <param name="pszMkDocument"></param>
		/// <param name="pszPhysicalView"></param>
		/// <param name="pvHier"></param>
		/// <param name="itemid"></param>
		/// <param name="punkDocDataExisting"></param>
		/// <param name="ppunkDocView"></param>
		/// <param name="ppunkDocData"></param>
		/// <param name="pbstrEditorCaption"></param>
		/// <param name="pguidCmdUI"></param>
		/// <param name="pgrfCDW"></param>
		/// <returns></returns>
		[SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		public int CreateEditorInstance(
		   uint grfCreateDoc,
		   string pszMkDocument,
		   string pszPhysicalView,
		   IVsHierarchy pvHier,
		   uint itemid,
		   System.IntPtr punkDocDataExisting,
		   out System.IntPtr ppunkDocView,
		   out System.IntPtr ppunkDocData,
		   out string pbstrEditorCaption,
		   out Guid pguidCmdUI,
		   out Int32 pgrfCDW)
		{
			Trace.WriteLine(String.Format(CultureInfo.CurrentCulture, "Entering {0} CreateEditorInstace()", this.ToString()));
			// Initialize to null
			ppunkDocView = IntPtr.Zero;
			ppunkDocData = IntPtr.Zero;
			// The command UI context is this editor factory's guid, which ties its menus and
			// toolbars to this pane.
			pguidCmdUI = iBGuids.guidMapperEditorFactory;
			pgrfCDW = 0;
			pbstrEditorCaption = null;

			// Validate inputs
			if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
			{
				// The call is rejected unless at least one of CEF_OPENFILE or CEF_SILENT is set.
				return VSConstants.E_INVALIDARG;
			}
			if (punkDocDataExisting != IntPtr.Zero)
			{
				// Any document data that is already open is refused, so the shell can try another
				// editor. This pane always owns its own document data.
				return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
			}

			object mapperObj;
			// The returned HRESULT is not checked. If the item has no mapper data, a null is cast
			// and handed to the pane.
			pvHier.GetProperty(itemid, MapperDataPropertyId, out mapperObj);
			iBMapperEditorPane mapperEditor = new iBMapperEditorPane(this.editorPackage, (iBMapperData) mapperObj);

			// Create the Document (editor)
			ppunkDocView = Marshal.GetIUnknownForObject(mapperEditor);
			// The same pane object serves as both the document view and the document data, so the
			// shell keeps one COM reference to it through each pointer.
			ppunkDocData = Marshal.GetIUnknownForObject(mapperEditor);

			// An empty caption means the shell adds no suffix to the document's window title.
			pbstrEditorCaption = "";
			return VSConstants.S_OK;
		}
	}
}
