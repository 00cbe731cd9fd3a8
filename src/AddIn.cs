/*
 * Adds a Wavefront OBJ export add-in to SpaceClaim. Initialize creates four ribbon commands
 * (Export, Help, Register, About), each with text, hint and an image from the embedded resource
 * table. For each command, an Updating handler sets whether it is enabled and an Executing handler
 * does the work. Export and Help pass the work to Module1, while Register and About build their
 * own dialogs. GetCustomUI supplies the ribbon markup from an embedded file.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

using SpaceClaim.Api.V4;
using SpaceClaim.Api.V4.Extensibility;

namespace OBDEDEX.OBJExport
{
    public partial class AddIn : AddInBase
    {
            /// <summary>
            /// Cache for the resource table. It stays null until the Resources getter first runs.
            /// </summary>
            private static ResourceManager resourceManager;
        static ResourceManager Resources {
            
            // The first read creates the manager for the "OBJExport.Resources" table in this
            // assembly, and every later read reuses it, so the four Initialize helpers share one
            // instance.
            get {
                if(resourceManager==null)
                    resourceManager=new ResourceManager("OBJExport.Resources",Assembly.GetExecutingAssembly());

                return resourceManager;
            }
        }
        public AddIn()
        {
        }

        /// <summary>
        /// No setup happens here. All command creation is done in Initialize.
        /// </summary>
        public override bool Connect()
        {
            return true;
        }

        public override void Disconnect()
        {
        }

        public override string GetCustomUI()
        {
            // The manifest resource name must match exactly. If it is missing, the stream is null
            // and the StreamReader constructor throws instead of returning empty markup.
            StreamReader sr=new StreamReader(Assembly.GetExecutingAssembly().
                GetManifestResourceStream("Ribbon.xml"));

            // Disposing the reader after ReadToEnd also closes the resource stream.
            using(sr)
                return sr.ReadToEnd();
        }

        /// <summary>
        /// Each helper creates one command by its string id and shares only the cached resource
        /// table with the others, so the order of these calls does not matter.
        /// </summary>
        public override void Initialize()
        {
            InitializeExport();
            InitializeHelp();
            InitializeRegister();
            InitializeAbout();
        }

        public void Export_Updating(object sender, EventArgs e)
        {
            // This event is raised to see if the command is enabled or disabled
            Command invokedcommand = (Command)sender;
            // Export stays disabled while no window is active, so the Export path in Module1
            // always gets a window when started from the ribbon.
            invokedcommand.IsEnabled = Window.ActiveWindow != null;
        }
        
        public void Export_Executing(object sender, EventArgs e)
        {
            	// Shows a save dialog and writes the file only if the user confirms.
            	Module1.Export();
        }

        public void Help_Updating(object sender, EventArgs e)
        {
            // This event is raised to see if the command is enabled or disabled
            Command invokedcommand = (Command)sender;
            invokedcommand.IsEnabled = true;
        }

        public void Help_Executing(object sender, EventArgs e)
        {
        	Module1.ShowHelp();
        }
        
        public void Register_Updating(object sender, EventArgs e)
        {
            // This event is raised to see if the command is enabled or disabled
            Command invokedcommand = (Command)sender;
            invokedcommand.IsEnabled = true;
        }

        public void Register_Executing(object sender, EventArgs e)
        {
            // The dialog is built in code. The button's DialogResult closes the form with OK when
            // clicked, and Top = 30 places it below the text box, which sits at the top.
            TextBox key = new TextBox();
            Button register = new Button { Text = "Register", Top = 30, DialogResult = DialogResult.OK };
            Form form = new Form { Text = "Register OBJ Export for SpaceClaim", Controls = { key, register } };

            // Cancelling or closing the form returns here without any message.
            using(form)
                if(form.ShowDialog() != DialogResult.OK)
                    return;

            // An empty key gets a prompt and never reaches Licence.Register.
            if(key.Text.Length == 0)
                MessageBox.Show("Please enter your registration key.");
            else
                MessageBox.Show(Licence.Register(key.Text) ? "Thank you for registering." : "The registration key is not valid.");
        }

       public void About_Updating(object sender, EventArgs e)
        {
            // This event is raised to see if the command is enabled or disabled
            Command invokedcommand = (Command)sender;
            invokedcommand.IsEnabled = true;
        }

        public void About_Executing(object sender, EventArgs e)
        {
            // The version shown is read from the assembly metadata at run time, not fixed in the
            // text.
            MessageBox.Show("OBJ Export for SpaceClaim" + Environment.NewLine + "Version " +
                Assembly.GetExecutingAssembly().GetName().Version, "About OBJ Export for SpaceClaim");
        }

        private void InitializeExport()
        {
            // The id string is the key that ties this command to its ribbon entry. Journaling is
            // turned off for it.
            Command command = Command.Create("OBJExport.Export");
            command.Text = "Export";
            command.Hint = "Click to export a Wavefront OBJ file";
            command.Journal = false;
            // The image is looked up by the key "Export" in the shared resource table. Each other
            // helper uses its own command name as the key in the same way.
            command.Image = (Image)Resources.GetObject("Export");
            command.Updating += new EventHandler<EventArgs>(Export_Updating);
            command.Executing += new EventHandler<EventArgs>(Export_Executing);
        }

        private void InitializeHelp()
        {
            Command command = Command.Create("OBJExport.Help");
            command.Text = "Help";
            command.Hint = "Click to display the OBJ Export for SpaceClaim help file";
            command.Journal = false;
            command.Image = (Image)Resources.GetObject("Help");
            command.Updating += new EventHandler<EventArgs>(Help_Updating);
            command.Executing += new EventHandler<EventArgs>(Help_Executing);
        }

        private void InitializeRegister()
        {
            Command command = Command.Create("OBJExport.Register");
            command.Text = "Register";
            command.Hint = "Click to register your copy of OBJ Export for SpaceClaim";
            command.Journal = false;
            command.Image = (Image)Resources.GetObject("Register");
            command.Updating += new EventHandler<EventArgs>(Register_Updating);
            command.Executing += new EventHandler<EventArgs>(Register_Executing);
        }

        private void InitializeAbout()
        {
            Command command = Command.Create("OBJExport.About");
            command.Text = "About";
            command.Hint = "Click to display the OBJ Export for SpaceClaim about box";
            command.Journal = false;
            command.Image = (Image)Resources.GetObject("About");
            command.Updating += new EventHandler<EventArgs>(About_Updating);
            command.Executing += new EventHandler<EventArgs>(About_Executing);
        }
    }
}
