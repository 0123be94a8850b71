using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace AssinadorDigital
{
    /// <summary>
    /// About window: the program's name, version and what its assembly says of itself.
    /// </summary>
    internal class SobreForm : Form
    {
        private Button btnOk;

        public SobreForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An attribute the assembly lacks yields an empty string; otherwise the first one found
        /// goes to valor.
        /// </summary>
        private static string atributo<T>(Func<T, string> valor) where T : Attribute
        {
            object[] atributos = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(T), false);
            return atributos.Length > 0 ? valor((T)atributos[0]) : "";
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new Font("Segoe UI", 8.25F);

            Label lblProduto = new Label();
            lblProduto.Text = atributo<AssemblyProductAttribute>(a => a.Product);
            lblProduto.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            lblProduto.Location = new Point(12, 12);
            lblProduto.Size = new Size(370, 25);

            Label lblDescricao = new Label();
            lblDescricao.Text = string.Format("Versão {0}\n\n{1}\n\n{2} {3}", Assembly.GetExecutingAssembly().GetName().Version,
                atributo<AssemblyDescriptionAttribute>(a => a.Description),
                atributo<AssemblyCopyrightAttribute>(a => a.Copyright),
                atributo<AssemblyCompanyAttribute>(a => a.Company));
            lblDescricao.Location = new Point(12, 45);
            lblDescricao.Size = new Size(370, 100);

            this.btnOk = new Button();
            this.btnOk.Text = "OK";
            this.btnOk.Location = new Point(307, 150);
            this.btnOk.Click += new EventHandler(this.btnOk_Click);

            this.Controls.Add(lblProduto);
            this.Controls.Add(lblDescricao);
            this.Controls.Add(this.btnOk);
            this.AcceptButton = this.btnOk;
            this.ClientSize = new Size(394, 185);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sobre o Assinador Digital";
            this.ResumeLayout(false);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
