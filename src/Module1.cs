using SpaceClaim.Api.V4;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using SpaceClaim.Api.V4.Geometry;
using SpaceClaim.Api.V4.Modeler;
using SpaceClaim.Api.V4.Tessellation;
using SpaceClaim.Api.V4.Tessellation.Collections;
using SpaceClaim.Api.V4.Tessellation.Descriptors.Clipping;
using SpaceClaim.Api.V4.Extensibility;
using SpaceClaim.Api.V4.SpaceControl;
using System.Windows.Forms;
using System.Drawing;

namespace NativeInterop
{
 [StructLayout(LayoutKind.Sequential, Size = 4)]
 internal unsafe struct NativeBuffer
 {
  public static void CopyFrom(NativeBuffer* target, NativeBuffer* source)
  {
   Module1.aeh(target, source);
  }

  public static void Release(NativeBuffer* target)
  {
   Module1.aei(target);
  }
 }
}
