/*
 * Shows an About dialog whose caption is built from the running assembly's metadata. The
 * constructor lets the generated layout build the controls, then overwrites the caption using
 * AssemblyTitle. Each accessor reads one assembly attribute by reflection and returns an empty
 * string when that attribute is absent; the title instead falls back to the file name. The OK
 * button closes the form.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace RobowiiL
{
    /* About form */
    partial class About : Form
    {
        public About()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which sets Text to a fixed "About" and
            // would otherwise replace this value.
            this.Text = String.Format("About {0}", AssemblyTitle);
        }

        #region Accessors used from the Assembly Information
        public string AssemblyTitle
        {
            get
            {
                // Passing false ignores inherited attributes; only the first match found is used.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // A title attribute that is present but empty falls through to the file-name
                    // fallback, just like a missing one.
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                // CodeBase is a path in URI form, so only its last segment is kept without the
                // extension: for example, ".../Foo.exe" gives "Foo".
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public string AssemblyDescription
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                // Unlike the title, an empty description is returned as it is, with no fallback.
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion

        //Chiude la finestra About
        private void OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
