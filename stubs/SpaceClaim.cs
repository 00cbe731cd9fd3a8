// Stand-in for SpaceClaim and its API V4: what the add-in calls, and a start that does the host's part.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace SpaceClaim.Api.V4
{
 namespace Extensibility
 {
  public abstract class AddInBase
  {
   public abstract bool Connect();
   public abstract void Disconnect();
   public abstract string GetCustomUI();
   public abstract void Initialize();
  }
 }

 namespace Geometry
 {
  public struct Point { public double X, Y, Z; }
 }

 namespace Tessellation
 {
  public class Facet { public Geometry.Point[] Vertices; }

  namespace Collections
  {
   public class FacetCollection : List<Facet> { }
  }
 }

 namespace Modeler
 {
  // A body here is a mesh: its coordinates, nine to a facet.
  public class Body
  {
   public string Name;
   Tessellation.Collections.FacetCollection facets = new Tessellation.Collections.FacetCollection();
   public Body(string name, double[] c)
   {
    Name = name;
    for (int i = 0; i + 8 < c.Length; i += 9)
     facets.Add(new Tessellation.Facet { Vertices = Enumerable.Range(i / 3, 3).Select(k => new Geometry.Point { X = c[3 * k], Y = c[3 * k + 1], Z = c[3 * k + 2] }).ToArray() });
   }
   public Tessellation.Collections.FacetCollection GetTessellation() => facets;
  }
 }

 public class Window
 {
  public static Window ActiveWindow = new Window();
  public List<Modeler.Body> Bodies = new List<Modeler.Body>();
 }

 public class Command
 {
  static Dictionary<string, Command> commands = new Dictionary<string, Command>();
  public string Text, Hint;
  public bool Journal, IsEnabled;
  public System.Drawing.Image Image;
  public event EventHandler<EventArgs> Updating, Executing;
  public static Command Create(string name) => commands[name] = new Command();
  public static Command GetCommand(string name) => commands[name];
  public void Execute()
  {
   Updating?.Invoke(this, EventArgs.Empty);
   if (IsEnabled) Executing?.Invoke(this, EventArgs.Empty);
  }
 }

 static class Program
 {
  [STAThread]
  static void Main(string[] args)
  {
   var addIn = (Extensibility.AddInBase)Activator.CreateInstance(Assembly.LoadFrom(args[0]).GetTypes().First(t => t.IsSubclassOf(typeof(Extensibility.AddInBase))));
   addIn.Connect();
   addIn.Initialize();
   Console.WriteLine(addIn.GetCustomUI());
   foreach (string arg in args.Skip(1))
   {
    string[] body = arg.Split('=');
    if (body.Length == 2) Window.ActiveWindow.Bodies.Add(new Modeler.Body(body[0], body[1].Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray()));
    else Command.GetCommand(arg).Execute();
   }
   addIn.Disconnect();
  }
 }
}
