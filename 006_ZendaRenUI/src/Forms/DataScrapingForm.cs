using System.Windows.Forms;
using System;
using System.Reflection;
using LogicNP.CryptoLicensing;
using ZendaRen.DataAccess;
using ZendaRen.DataModel;
using ZendaRen.UI.Controls;

namespace ZendaRen.UI.Forms
{
	/// <summary>
	/// The form that hosts the scraping wizard controls as the main
	/// user interface for the application.
	/// </summary>
	public partial class DataScrapingForm : System.Windows.Forms.Form
	{
		public DataScrapingForm()
		{
			InitializeComponent();
			// hostPanel only exists after InitializeComponent, so this subscription must come
			// after it or it fails.
			hostPanel.CloseWizardRequested += this.DataScrapingForm_CloseRequested;
		}

		/// <summary>
		/// Exposes the wizard control hosted on this form.
		/// </summary>
		public DataWizardControl DataWizard { get { return this.hostPanel; } }

		private void DataScrapingForm_Load(object sender, System.EventArgs e)
		{
			// Build the form title bar using the current product version
			//
			SetWindowTitle();

			// Restore the previously saved size and position
			//
			AppSettingsAccess.RestoreFormSettings(this);
		}

		private void DataScrapingForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Save the size and position
			//
			AppSettingsAccess.SaveFormSettings(this);
		}

		public void SetWindowTitle()
		{
			CLicense lic = CLicense.GetCurrent();

			// Build the form title bar using the product name
			// and version retrieved from the executing assembly file
			//
			Assembly ass = System.Reflection.Assembly.GetExecutingAssembly();
			AssemblyName asName = ass.GetName();
			this.Text = "MelvoVia " + asName.Version.ToString();

			// A license with no features marks the window as the free edition.
			if (!lic.HasFeatures)
			{
				this.Text += " (Free Edition)";
			}
		}

		private void DataScrapingForm_CloseRequested(object sender, System.EventArgs e)
		{
			// Closing here raises FormClosed, so the window's size and position are still saved.
			this.Close();
		}
	}
}
