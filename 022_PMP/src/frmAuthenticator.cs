using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace PMP
{
    /// <summary>
    /// Signs the user in to the password manager server again after a sign-out. The server's answer
    /// fills the shared slots that frmBrowser reads (4 token, 7 user id, 8 user name, 13 role,
    /// 14 build number), and the popup opens again at the same place.
    /// </summary>
    public class frmAuthenticator : Form
    {
        private readonly int x, y;
        private readonly SharedData1 optionPageData = new SharedData1("MyIEOptionPage", 100000u, 100u);
        private readonly TextBox userName = new TextBox { Name = "userName", Width = 220 };
        private readonly TextBox password = new TextBox { Name = "password", Width = 220, UseSystemPasswordChar = true };
        protected readonly TextBox code = new TextBox { Name = "code", Width = 220 };
        protected readonly Label codeLabel = new Label { Text = "Verification code", AutoSize = true };
        private readonly Label message = new Label { Name = "message", AutoSize = true, ForeColor = Color.Red };

        public frmAuthenticator(int x, int y)
        {
            this.x = x;
            this.y = y;
            Text = "Sign in";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.Manual;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            code.Visible = codeLabel.Visible = false;
            Button signIn = new Button { Name = "signIn", Text = "Sign in", AutoSize = true };
            signIn.Click += signIn_Click;
            AcceptButton = signIn;
            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
            panel.Controls.AddRange(new Control[] { new Label { Text = "User name", AutoSize = true }, userName,
                new Label { Text = "Password", AutoSize = true }, password, codeLabel, code, signIn, message });
            Controls.Add(panel);
            if (optionPageData[8] != null)
                userName.Text = optionPageData[8].ToString();
        }

        private void signIn_Click(object sender, EventArgs e)
        {
            JavaScriptSerializer js = new JavaScriptSerializer();
            Dictionary<string, string> details = new Dictionary<string, string> { { "USERNAME", userName.Text }, { "PASSWORD", password.Text } };
            if (code.Visible)
                details.Add("OTP", code.Text);
            string input = js.Serialize(new Dictionary<string, object> { { "operation", new Dictionary<string, object> { { "Details", details } } } });
            try
            {
                string url = "https://" + optionPageData[0] + ":" + optionPageData[1] + "/api/json/request?OPERATION_NAME=AUTHENTICATE&INPUT_DATA=" + HttpUtility.UrlEncode(input);
                var jsonObj = js.Deserialize<Dictionary<string, dynamic>>(new AddonUtils().getRESTfulResponse(url));
                if (jsonObj["operation"]["result"]["status"] != "Success")
                {
                    message.Text = jsonObj["operation"]["result"]["message"];
                    return;
                }
                var user = jsonObj["operation"]["Details"];
                optionPageData[4] = user["AUTHTOKEN"];
                optionPageData[7] = user["USERID"];
                optionPageData[8] = user["USERNAME"];
                optionPageData[13] = user["ROLE"];
                optionPageData[14] = user["BUILDNUMBER"];
            }
            catch (WebException ex)
            {
                message.Text = ex.Message;
                return;
            }
            new frmBrowser(x, y) { Location = new Point(x, y) }.Show();
            Close();
        }
    }
}
