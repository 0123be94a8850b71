/*
 * Bug report dialog. The Enviar click copies the fields into a Contato; if validation finds
 * errors, it lists them all in one warning and stops. Otherwise it formats the contact, the
 * product version and the description into a message sent through Utilidade.EnviarEmail. The
 * dialog closes only after a successful send, so after an SMTP error the user can retry with the
 * text still filled in.
 */
using AssinadorDigital.Domain;
using AssinadorDigital.Util;
using System;
using System.Drawing;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;

namespace AssinadorDigital
{
    /// <summary>
    /// Sends a bug report, the fields of a Contato, to the support addresses by e-mail.
    /// </summary>
    internal class ReportarBugForm : Form
    {
        private TextBox txtNome;
        private TextBox txtCartorio;
        private TextBox txtEmail;
        private TextBox txtTelefone;
        private TextBox txtDescricao;
        private Button btnEnviar;

        public ReportarBugForm()
        {
            InitializeComponent();
        }

        private void btnEnviar_Click(object sender, EventArgs e)
        {
            Contato contato = new Contato();
            contato.Nome = txtNome.Text;
            contato.Cartorio = txtCartorio.Text;
            contato.Email = txtEmail.Text;
            // The telephone is optional: an empty field is no number at all.
            contato.Telefone = txtTelefone.Text == "" ? null : txtTelefone.Text;
            contato.Descricao = txtDescricao.Text;

            // ToList lets the errors be counted and then joined, one per line, without validating
            // twice.
            var erros = Utilidade.GetValidationErros(contato).ToList();
            if (erros.Count > 0)
            {
                MessageBox.Show(string.Join("\n", erros.Select(erro => erro.ErrorMessage)), "Reportar Bug", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A null Telefone prints as an empty value in string.Format.
            string mensagem = string.Format("Nome: {0}\nCartório: {1}\nE-mail: {2}\nTelefone: {3}\nVersão: {4}\n\nDescrição:\n{5}",
                contato.Nome, contato.Cartorio, contato.Email, contato.Telefone, Application.ProductVersion, contato.Descricao);
            try
            {
                Utilidade.EnviarEmail("Bug reportado - Assinador Digital", Utilidade.ParseText(mensagem, false));
                MessageBox.Show("Bug reportado com sucesso! Obrigado.", "Reportar Bug", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (SmtpException ex)
            {
                MessageBox.Show(string.Format("Não foi possível enviar o relatório.\n{0}", ex.Message), "Reportar Bug", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rows are 28 pixels apart, and the label sits 3 lower to line up with the box text. A
        /// height above 22, such as the description's 150, makes a multiline box with a vertical
        /// scroll bar.
        /// </summary>
        private TextBox adicionarCampo(string titulo, int y, int altura)
        {
            Controls.Add(new Label { Text = titulo, Location = new Point(12, y + 3), Size = new Size(110, 15) });
            TextBox campo = new TextBox { Location = new Point(125, y), Size = new Size(340, altura), Multiline = altura > 22 };
            if (campo.Multiline)
                campo.ScrollBars = ScrollBars.Vertical;
            Controls.Add(campo);
            return campo;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new Font("Segoe UI", 8.25F);
            this.txtNome = adicionarCampo("Nome completo:", 12, 22);
            this.txtCartorio = adicionarCampo("Cartório:", 40, 22);
            this.txtEmail = adicionarCampo("E-mail:", 68, 22);
            this.txtTelefone = adicionarCampo("Telefone:", 96, 22);
            this.txtDescricao = adicionarCampo("Descrição:", 124, 150);

            this.btnEnviar = new Button();
            this.btnEnviar.Text = "Enviar";
            this.btnEnviar.Location = new Point(390, 285);
            this.btnEnviar.Click += new EventHandler(this.btnEnviar_Click);

            this.Controls.Add(this.btnEnviar);
            this.ClientSize = new Size(477, 320);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reportar Bug";
            this.ResumeLayout(false);
        }
    }
}
