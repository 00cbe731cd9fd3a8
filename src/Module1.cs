/*
 * Writes every body of a SpaceClaim window to a Wavefront OBJ text file, with one group per body
 * and one triangle face per tessellation facet. It also opens the HTML help file that sits beside
 * the add-in assembly.
 */
using SpaceClaim.Api.V4;
using System;
using System.IO;
using NativeInterop;
using System.Runtime.InteropServices;
using SpaceClaim.Api.V4.Modeler;
using SpaceClaim.Api.V4.Tessellation;
using System.Windows.Forms;

internal static unsafe class Module1
{
 public static void Export()
 {
  using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Wavefront OBJ files (*.obj)|*.obj" })
   if (dialog.ShowDialog() == DialogResult.OK)
    Export(Window.ActiveWindow, dialog.FileName);
 }

 public static void Export(Window window, string fileName)
 {
  int count = 0; // OBJ numbers vertices from 1 across the whole file
  using (StreamWriter writer = new StreamWriter(fileName))
   foreach (Body body in window.Bodies)
   {
    writer.WriteLine("g " + body.Name);
    // Each facet writes three new vertex lines, and its face refers back to them. For example, the
    // second facet writes vertices 4 to 6 and then "f 4 5 6". Vertices are never shared between
    // facets.
    foreach (Facet facet in body.GetTessellation())
    {
     foreach (var vertex in facet.Vertices)
      writer.WriteLine(FormattableString.Invariant($"v {vertex.X} {vertex.Y} {vertex.Z}"));
     count += 3;
     writer.WriteLine($"f {count - 2} {count - 1} {count}");
    }
   }
 }

 public static void ShowHelp()
 {
  // The help file must sit in the same folder as the add-in's DLL.
  Help.ShowHelp(null, Path.Combine(Path.GetDirectoryName(typeof(Module1).Assembly.Location), "OBJExport.htm"));
 }

 public static void CopyBuffer(NativeBuffer* target, NativeBuffer* source)
 {
  *target = *source;
 }

 public static void ClearBuffer(NativeBuffer* target)
 {
  *target = default(NativeBuffer);
 }
}

namespace NativeInterop
{
 [StructLayout(LayoutKind.Sequential, Size = 4)]
 internal unsafe struct NativeBuffer
 {
  public static void CopyFrom(NativeBuffer* target, NativeBuffer* source)
  {
   Module1.CopyBuffer(target, source);
  }

  public static void Release(NativeBuffer* target)
  {
   Module1.ClearBuffer(target);
  }
 }
}
