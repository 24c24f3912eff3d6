namespace TorriMex.iBolt.NodeTypes.Flow
{
	using System;
	using System.Diagnostics;
	using System.Globalization;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;

	/// <summary>
	/// Manages a flow editor instance (.flw) within Visual Studio: opens an iBFlowEditorPane on the
	/// flow node of the item and registers the pane with the project.
	/// </summary>
	[Guid(iBGuids.guidFlowEditorFactoryString)]
	public sealed class iBFlowEditorFactory : IVsEditorFactory, IDisposable
	{
		private Package editorPackage = null;
		private ServiceProvider vsServiceProvider = null;

		public iBFlowEditorFactory(iBProjectPackage package)
		{
			Trace.WriteLine(String.Format(CultureInfo.CurrentCulture, "Entering {0} constructor", this.ToString()));
			editorPackage = package;
		}

		public void Dispose()
		{
			if (vsServiceProvider != null)
			{
				vsServiceProvider.Dispose();
			}
		}

		public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
		{
			vsServiceProvider = new ServiceProvider(psp);
			return VSConstants.S_OK;
		}

		public object GetService(Type serviceType)
		{
			return vsServiceProvider.GetService(serviceType);
		}

		/// <summary>
		/// The primary view and the three logical views the package registers (code, designer,
		/// text) all show the one designer view.
		/// </summary>
		public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			pbstrPhysicalView = null;
			if (rguidLogicalView.Equals(VSConstants.LOGVIEWID_Primary) || rguidLogicalView.Equals(VSConstants.LOGVIEWID_Designer)
				|| rguidLogicalView.Equals(VSConstants.LOGVIEWID_Code) || rguidLogicalView.Equals(VSConstants.LOGVIEWID_TextView))
			{
				return VSConstants.S_OK;
			}
			return VSConstants.E_NOTIMPL;
		}

		public int Close()
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Makes the pane on the flow node the hierarchy gives for the item
		/// (iBPropID_NodeObject); the pane is both document view and document data.
		/// </summary>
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
			ppunkDocView = IntPtr.Zero;
			ppunkDocData = IntPtr.Zero;
			pguidCmdUI = iBGuids.guidFlowEditorFactory;
			pgrfCDW = 0;
			pbstrEditorCaption = null;

			if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
			{
				return VSConstants.E_INVALIDARG;
			}
			if (punkDocDataExisting != IntPtr.Zero)
			{
				return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
			}

			object node;
			ErrorHandler.ThrowOnFailure(pvHier.GetProperty(itemid, (int)iBPropID.iBPropID_NodeObject, out node));
			iBFlowNode flowNode = node as iBFlowNode;
			if (flowNode == null)
			{
				// Only a flow node of a studio project can be shown in this editor.
				return VSConstants.VS_E_UNSUPPORTEDFORMAT;
			}
			iBFlowEditorPane flowEditor = new iBFlowEditorPane(this.editorPackage, flowNode);
			iBProjectNode.registerDocument(flowEditor);

			ppunkDocView = Marshal.GetIUnknownForObject(flowEditor);
			ppunkDocData = Marshal.GetIUnknownForObject(flowEditor);
			pbstrEditorCaption = "";
			return VSConstants.S_OK;
		}
	}
}
