/*
 * Validates a signed XML licence file kept beside the executable. HasLicenceFile must be read
 * first because it sets licencePath. LoadLicence then reads the version, licensee and machine
 * value from the file, plus the registry ProductID. CheckLicence verifies the XML signature with
 * an RSA public key from an embedded resource, then runs the evaluation, version and machine
 * checks. A licence with a capitalised Name element is an evaluation licence; it starts a timer
 * that shows a reminder and reschedules itself at random intervals that shorten as the trial runs
 * out.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace torveTec.PFO2
{
	internal class LicenceChecker
	{
		private const string RegistryKeyPath = "Software\\Microsoft\\Windows NT\\CurrentVersion";

		private const string LicenceFileName = "PFO.Licence";

		private const string EvaluationExpiredMessage = "Evaluation period has expired.\\nTo continue using PFO, please purchase a licence.";

		private const string BadSignatureMessage = "Licence file signature is incorrect. \\n";

		private const string WrongComputerMessage = "Licence is not for the current computer.\\n";

		private const string OldVersionMessage = "Licence is for a previous version.\nPlease contact torveTec to upgrade your licence";

		private const string VerifyFailedMessage = "Unable to verify licence\n";

		private FinanceForm mainForm;

		private string licencePath;

		private string licenceVersion;

		private string machineId;

		private string productId;

		private string licenseeName;

		private bool isEvaluation;

		private bool isRegistered;

		private Timer reminderTimer;

		private bool isExitConfirmed;

		private Random random = new Random();

		/// <summary>
		/// Has a side effect: it sets licencePath, which LoadLicence and CheckLicence read.
		/// </summary>
		internal bool HasLicenceFile
		{
			get
			{
				this.licencePath = Path.Combine(Application.StartupPath, "PFO.Licence");
				return File.Exists(this.licencePath);
			}
		}

		public string LicenseeName
		{
			get
			{
				return this.licenseeName;
			}
			set
			{
				this.licenseeName = value;
			}
		}

		public bool IsEvaluation
		{
			get
			{
				return this.isEvaluation;
			}
			set
			{
				this.isEvaluation = value;
			}
		}

		public bool IsRegistered
		{
			get
			{
				return this.isRegistered;
			}
			set
			{
				this.isRegistered = value;
			}
		}

		public bool IsExitConfirmed
		{
			get
			{
				return this.isExitConfirmed;
			}
			set
			{
				this.isExitConfirmed = value;
			}
		}

		internal void LoadLicence(FinanceForm form)
		{
			this.mainForm = form;
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(this.licencePath);
			XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("version");
			if (elementsByTagName.Count > 0)
			{
				this.licenceVersion = elementsByTagName[0].InnerText;
			}
			// Tag lookup is case-sensitive: Name marks an evaluation licence and starts the
			// reminder 30 seconds later, while lowercase name only sets the licensee. Only the
			// first match of each tag is used.
			elementsByTagName = xmlDocument.GetElementsByTagName("Name");
			if (elementsByTagName.Count > 0)
			{
				this.LicenseeName = elementsByTagName[0].InnerText;
				this.IsEvaluation = true;
				this.reminderTimer = new Timer();
				this.reminderTimer.Tick += new EventHandler(this.OnReminderTimerTick);
				this.reminderTimer.Interval = 30000;
				this.reminderTimer.Start();
			}
			else
			{
				elementsByTagName = xmlDocument.GetElementsByTagName("name");
				if (elementsByTagName.Count > 0)
				{
					this.LicenseeName = elementsByTagName[0].InnerText;
				}
			}
			elementsByTagName = xmlDocument.GetElementsByTagName("wid");
			if (elementsByTagName.Count > 0)
			{
				this.machineId = elementsByTagName[0].InnerText;
			}
			this.productId = this.ReadRegistryValue("ProductID");
		}

		/// <summary>
		/// Checks run in a fixed order: signature, then evaluation handling, then version, then
		/// machine. Evaluation licences skip the version and machine checks. A failure shows its
		/// message through mainForm.ShowMessage and returns false.
		/// </summary>
		internal bool CheckLicence()
		{
			string message;
			if (!this.VerifySignature(this.licencePath))
			{
				message = "Licence file signature is incorrect. \\n";
			}
			else if (this.IsEvaluation)
			{
				// Zero remaining days already counts as expired here, while the reminder tick only
				// exits below zero.
				if (this.mainForm.Config.TrialDaysRemaining <= 0)
				{
					this.IsRegistered = true;
					this.mainForm.ShowMessage("Evaluation period has expired.\\nTo continue using PFO, please purchase a licence.", true);
					return false;
				}
				return true;
			}
			else if (!this.IsForCurrentVersion())
			{
				message = "Licence is for a previous version.\nPlease contact torveTec to upgrade your licence";
			}
			else if (!this.IsForThisComputer())
			{
				message = "Licence is not for the current computer.\\n";
			}
			else
			{
				return true;
			}
			this.mainForm.ShowMessage(message, true);
			return false;
		}

		/// <summary>
		/// Hashes the UTF-8 bytes with SHA-1 and Base64-encodes the result, giving a 28-character
		/// string for the 20-byte digest.
		/// </summary>
		internal string ComputeHash(string value)
		{
			UTF8Encoding uTF8Encoding = new UTF8Encoding();
			byte[] bytes = uTF8Encoding.GetBytes(value);
			HashAlgorithm hashAlgorithm = new SHA1CryptoServiceProvider();
			byte[] inArray = hashAlgorithm.ComputeHash(bytes);
			return Convert.ToBase64String(inArray);
		}

		internal string ReadRegistryValue(string name)
		{
			RegistryKey localMachine = Registry.LocalMachine;
			RegistryKey registryKey = localMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion");
			// An absent key or value (Mono's registry has no Windows product data) reads as empty.
			return registryKey == null ? string.Empty : Convert.ToString(registryKey.GetValue(name, null));
		}

		/// <summary>
		/// Only major numbers are compared, and the licence passes when its major is at least the
		/// product's: licence 2.0 passes with product 2.5.1 and fails with product 3.0.
		/// </summary>
		private bool IsForCurrentVersion()
		{
			char[] array = new char[]
			{
				'.'
			};
			string[] array2 = this.licenceVersion.Split(array);
			string[] array3 = Application.ProductVersion.Split(array);
			return int.Parse(array3[0]) <= int.Parse(array2[0]);
		}

		/// <summary>
		/// Requires an exact, case-sensitive match of the hashed registry ProductID against the
		/// file's wid value.
		/// </summary>
		internal bool IsForThisComputer()
		{
			string text = this.ComputeHash(this.productId);
			return text.Equals(this.machineId);
		}

		/// <summary>
		/// For an evaluation licence this ends the application unless IsExitConfirmed was set
		/// beforehand. The flag is then cleared, so each confirmation covers one tick.
		/// </summary>
		private bool ContinueEvaluation()
		{
			if (this.IsEvaluation && !this.isExitConfirmed)
			{
				Application.Exit();
				return false;
			}
			this.isExitConfirmed = false;
			return true;
		}

		private bool VerifySignature(string licenceFile)
		{
			Stream manifestResourceStream = null;
			string xmlString;
			StreamReader streamReader;
			try
			{
				// A missing resource or unreadable stream is reported on standard error and counts
				// as a failed signature.
				manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("torveTec.PFO2.PFO.PubSigKey.xml");
				streamReader = new StreamReader(manifestResourceStream);
				xmlString = streamReader.ReadToEnd();
				streamReader.Close();
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("Error: could not import public key: {0}", ex.Message);
				return false;
			}
			RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider();
			rSACryptoServiceProvider.FromXmlString(xmlString);
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(licenceFile);
			SignedXml signedXml = new SignedXml(xmlDocument);
			XmlNode xmlNode;
			try
			{
				// The first Signature element in the XML-DSig namespace is loaded; if none is
				// found or it cannot be loaded, verification fails.
				xmlNode = xmlDocument.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0];
				signedXml.LoadXml((XmlElement)xmlNode);
			}
			catch
			{
				Console.WriteLine("Error: no signature found.");
				return false;
			}
			return signedXml.CheckSignature(rSACryptoServiceProvider);
		}

		private void OnReminderTimerTick(object sender, EventArgs e)
		{
			// Stopped while the modal reminder is open. On a first run it returns without
			// restarting, so the timer stays stopped.
			this.reminderTimer.Stop();
			if (this.mainForm.Config.FirstTimeRun)
			{
				return;
			}
			int daysLeft = this.mainForm.Config.TrialDaysRemaining;
			ReminderForm reminder = new ReminderForm(Localizer.Store);
			reminder.UpdateDaysRemaining(daysLeft);
			reminder.ShowDialog(this.mainForm);
			reminder.Dispose();
			int interval;
			if (daysLeft < 0)
			{
				this.IsRegistered = true;
				Application.Exit();
				return;
			}
			// Sets the next interval in milliseconds, upper bound excluded: under 7 days left, 1
			// to 10 minutes; under 14 days, 5 to 10 minutes; otherwise 10 to 20 minutes.
			if (daysLeft < 7)
			{
				interval = this.random.Next(60000, 600000);
			}
			else if (daysLeft < 14)
			{
				interval = this.random.Next(300000, 600000);
			}
			else
			{
				interval = this.random.Next(600000, 1200000);
			}
			this.reminderTimer.Interval = interval;
			this.reminderTimer.Start();
			this.ContinueEvaluation();
		}
	}
}
