/*
 * Turns the typed server, login and password into a SQL Server connection string, passes it to
 * Base.CurrentServer and keeps the result in CurrentServer, then opens frmMain and hides itself,
 * so the work goes on in the main window.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Generator
{
    /// <summary>
    /// The login window: connects to a server and opens frmMain, which reads CurrentServer from
    /// its Owner.
    /// </summary>
    public class ConnectionForm : Form
    {
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnConnect;

        public Server CurrentServer { get; set; }

        public ConnectionForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblServer = new System.Windows.Forms.Label();
            this.lblLogin = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(12, 15);
            this.lblServer.Size = new System.Drawing.Size(80, 20);
            this.lblServer.Text = "Server :";
            // 
            // lblLogin
            // 
            this.lblLogin.Location = new System.Drawing.Point(12, 45);
            this.lblLogin.Size = new System.Drawing.Size(80, 20);
            this.lblLogin.Text = "Login :";
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(12, 75);
            this.lblPassword.Size = new System.Drawing.Size(80, 20);
            this.lblPassword.Text = "Password :";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(95, 12);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(220, 20);
            this.txtServer.TabIndex = 0;
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(95, 42);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(220, 20);
            this.txtLogin.TabIndex = 1;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(95, 72);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(220, 20);
            this.txtPassword.TabIndex = 2;
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(240, 105);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 25);
            this.btnConnect.TabIndex = 3;
            this.btnConnect.Text = "Connect";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // ConnectionForm
            // 
            this.AcceptButton = this.btnConnect;
            this.ClientSize = new System.Drawing.Size(330, 142);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.lblLogin);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.txtLogin);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnConnect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ConnectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connect to Server";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = txtServer.Text.Trim();
            // A blank login connects with integrated security.
            if (txtLogin.Text.Trim() == "")
                builder.IntegratedSecurity = true;
            else
            {
                builder.UserID = txtLogin.Text.Trim();
                // The password keeps any spaces it was typed with, unlike the trimmed server and
                // login.
                builder.Password = txtPassword.Text;
            }
            CurrentServer = Base.CurrentServer(builder.ConnectionString);
            // CurrentServer is set first because the new window reads it; this form is hidden
            // rather than closed because it is the owner and the startup form, and closing it
            // would take frmMain with it and end Application.Run.
            new frmMain().Show(this);
            Hide();
        }
    }
}
