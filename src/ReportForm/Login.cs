/*
 * Collects a user name and password and exposes them in public fields once OK closes the dialog.
 * The credentials are not checked here, and an empty password is allowed.
 */
using System;
using System.Windows.Forms;

namespace EldeBex.ReportForm
{
    public partial class Login : Form
    {
        /// <summary>
        /// Stays null unless OK succeeds.
        /// </summary>
        public string userName;
        public string password;

        public Login()
        {
            InitializeComponent();
        }

        //确定: 用户名为空时提示，窗口不关闭
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtUserName.Text))
            {
                MessageBox.Show("请输入用户名");
                return;
            }
            userName = txtUserName.Text;
            password = txtPassword.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
