/*
 * These tests drive the add-in through the stub host: Initialize fills the stub's static command
 * table, which Command.GetCommand then reads, so each test initializes an add-in before running a
 * command by name. Run executes a command on the test thread and uses a Windows Forms timer to
 * read and close each dialog it opens. The export test also swaps the static Window.ActiveWindow,
 * which other tests share.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OBDEDEX.OBJExport;
using SpaceClaim.Api.V4;
using SpaceClaim.Api.V4.Modeler;
using Xunit;

public class AddInTests
{
 [Fact]
 public void LoadsWithFourCommands()
 {
  AddIn addIn = new AddIn();
  Assert.True(addIn.Connect());
  addIn.Initialize();
  foreach (string name in new[] { "Export", "Help", "Register", "About" })
  {
   Assert.NotNull(Command.GetCommand("OBJExport." + name).Image);
   Assert.Contains("\"OBJExport." + name + "\"", addIn.GetCustomUI());
  }
 }

 [Fact]
 public void ExportNumbersVerticesAcrossBodies()
 {
  Window window = new Window();
  window.Bodies.Add(new Body("A", new double[] { 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 1, 0, 0, 0, 1, 0 }));
  window.Bodies.Add(new Body("B", new double[] { 0.5, 0, 0, 1, 0, 0, 0, 1, 0 }));
  string file = Path.GetTempFileName();
  Module1.Export(window, file);
  // Vertex indices carry on across bodies: body A's eighteen coordinates make two facets and
  // vertices 1 to 6, so body B's single facet starts at 7.
  Assert.Equal("g A|v 0 0 0|v 1 0 0|v 0 1 0|f 1 2 3|v 0 0 1|v 1 0 0|v 0 1 0|f 4 5 6|g B|v 0.5 0 0|v 1 0 0|v 0 1 0|f 7 8 9", string.Join("|", File.ReadAllLines(file)));
  new AddIn().Initialize();
  Window.ActiveWindow = null;
  // The export command is expected to open no dialog at all once there is no active window.
  Assert.Empty(Run("OBJExport.Export"));
 }

 [Fact]
 public void RegisterRefusesKeyAndAboutShowsVersion()
 {
  new AddIn().Initialize();
  Assert.Equal("Register OBJ Export for SpaceClaim: |: The registration key is not valid.|", Run("OBJExport.Register"));
  Assert.Equal("About OBJ Export for SpaceClaim: OBJ Export for SpaceClaim\nVersion 1.0.0.0|", Run("OBJExport.About"));
 }

 // Answers each dialog with a key and OK; returns what they show.
 static string Run(string command)
 {
  string seen = "";
  // The Windows Forms timer ticks on this thread, so it fires only while a message loop is running
  // inside Execute.
  Timer timer = new Timer { Interval = 200, Enabled = true };
  timer.Tick += (sender, e) =>
  {
   Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault();
   // With no open form, the null-conditional yields null, which differs from None, so the tick
   // returns early, as it does for a dialog already given a result.
   if (dialog?.DialogResult != DialogResult.None) return;
   // A form without this private field adds empty text, as in the Register dialog's expected
   // output.
   seen += dialog.Text + ": " + dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog) + "|";
   foreach (TextBox box in dialog.Controls.OfType<TextBox>()) box.Text = "ABC-123";
   dialog.DialogResult = DialogResult.OK;
  };
  Command.GetCommand(command).Execute();
  timer.Dispose();
  return seen;
 }
}
