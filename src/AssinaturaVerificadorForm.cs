/*
 * Detail window for one signed file. montarForm reads the file through the Assinatura subtype
 * given as T, writes the original's MD5 and adds one list group of certificate fields per signer.
 * It then tries to show the unsigned content as a picture, and removes the preview tab when the
 * content is not an image. The caller fills the name, type and size labels through the three
 * properties. Every control is built in code, with adicionarLinha laying out the label rows above
 * the tabs.
 */
using AssinadorDigital.Domain;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AssinadorDigital
{
    /// <summary>
    /// Shows a verified file's details and, for each signature, its signer's certificate.
    /// </summary>
    internal class AssinaturaVerificadorForm : Form
    {
        /// <summary>
        /// Internal so the tests can see whether the preview tab survived montarForm.
        /// </summary>
        internal TabControl tbcVerificadorAssinatura;
        internal TabPage tpgVisualizacao;
        private TabPage tpgAssinaturas;
        private ListView lvwAssinaturas;
        private PictureBox picVisualizacao;
        private Label lblArquivoNome;
        private Label lblArquivoExtensao;
        private Label lblArquivoTamanho;
        private Label lblMd5;
        private Button btnFechar;

        public string ArquivoNome
        {
            get { return lblArquivoNome.Text; }
            set { lblArquivoNome.Text = value; }
        }

        public string ArquivoExtensao
        {
            get { return lblArquivoExtensao.Text; }
            set { lblArquivoExtensao.Text = value; }
        }

        public string ArquivoTamanho
        {
            get { return lblArquivoTamanho.Text; }
            set { lblArquivoTamanho.Text = value; }
        }

        public AssinaturaVerificadorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the window from the signed file at caminho, read through T.
        /// </summary>
        public void montarForm<T>(string caminho) where T : Assinatura, new()
        {
            // The new() constraint lets the caller pick the reading, XML or CMS, by type alone.
            T assinatura = new T();
            ArquivoAssinado arquivoAssinado = assinatura.getArquivoAssinado(caminho);

            lblMd5.Text = arquivoAssinado.Md5ArquivoOriginal;

            lvwAssinaturas.Items.Clear();
            int numero = 1;
            foreach (Certificado certificado in arquivoAssinado.ListaCertificado)
            {
                // Both arguments see numero before the increment. The first certificate gets key
                // "assinatura1" and header "Assinatura 1", and numero becomes 2.
                ListViewGroup grupo = lvwAssinaturas.Groups.Add("assinatura" + numero, "Assinatura " + numero++);
                adicionarCampo(grupo, "Nome", certificado.CommonName);
                // string.Join prints null or empty units as nothing, and Trim drops the separators
                // they leave at the ends. Units A, B, null, null give "A / B /  / ", shown as "A /
                // B".
                adicionarCampo(grupo, "Unidade organizacional", string.Join(" / ", new[] { certificado.OrganizationalUnit1, certificado.OrganizationalUnit2, certificado.OrganizationalUnit3, certificado.OrganizationalUnit4 }).Trim(' ', '/'));
                adicionarCampo(grupo, "Organização", certificado.OrganizationName);
                adicionarCampo(grupo, "País", certificado.CountryName);
                adicionarCampo(grupo, "E-mail", certificado.Email);
                adicionarCampo(grupo, "CPF", certificado.CPF);
                adicionarCampo(grupo, "Data da assinatura", certificado.DataAssinatura);
                adicionarCampo(grupo, "Certificado válido de", certificado.X509.NotBefore.ToString());
                adicionarCampo(grupo, "Certificado válido até", certificado.X509.NotAfter.ToString());
            }

            if (tbcVerificadorAssinatura.TabPages.Contains(tpgVisualizacao))
            {
                try
                {
                    // Image.FromStream throws ArgumentException for bytes it cannot decode, which
                    // sends non-images to the catch. The stream is left open because the image
                    // reads from it for its whole lifetime.
                    picVisualizacao.Image = Image.FromStream(new MemoryStream(assinatura.RemoveSignFile(caminho)));
                }
                catch (ArgumentException)
                {
                    // The original content is not an image: there is nothing to preview.
                    tbcVerificadorAssinatura.TabPages.Remove(tpgVisualizacao);
                }
            }
        }

        private void adicionarCampo(ListViewGroup grupo, string campo, string valor)
        {
            lvwAssinaturas.Items.Add(new ListViewItem(new[] { campo, valor }, grupo));
        }

        /// <summary>
        /// Adds a bold caption at x 12 and returns an empty value label at x 150 on the same row.
        /// Values wider than 470 pixels end in an ellipsis.
        /// </summary>
        private Label adicionarLinha(string titulo, int y)
        {
            Controls.Add(new Label { Text = titulo, Location = new Point(12, y), AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
            Label valor = new Label { Location = new Point(150, y), Size = new Size(470, 15), AutoEllipsis = true };
            Controls.Add(valor);
            return valor;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new Font("Segoe UI", 8.25F);
            this.lblArquivoNome = adicionarLinha("Arquivo:", 12);
            this.lblArquivoExtensao = adicionarLinha("Tipo:", 32);
            this.lblArquivoTamanho = adicionarLinha("Tamanho:", 52);
            this.lblMd5 = adicionarLinha("MD5 do original:", 72);

            this.lvwAssinaturas = new ListView();
            this.lvwAssinaturas.Dock = DockStyle.Fill;
            this.lvwAssinaturas.View = View.Details;
            this.lvwAssinaturas.FullRowSelect = true;
            this.lvwAssinaturas.Columns.Add("Campo", 160);
            this.lvwAssinaturas.Columns.Add("Valor", 420);

            this.tpgAssinaturas = new TabPage("Assinaturas");
            this.tpgAssinaturas.Controls.Add(this.lvwAssinaturas);

            this.picVisualizacao = new PictureBox();
            this.picVisualizacao.Dock = DockStyle.Fill;
            this.picVisualizacao.SizeMode = PictureBoxSizeMode.Zoom;

            this.tpgVisualizacao = new TabPage("Visualização");
            this.tpgVisualizacao.Controls.Add(this.picVisualizacao);

            this.tbcVerificadorAssinatura = new TabControl();
            this.tbcVerificadorAssinatura.Location = new Point(12, 96);
            this.tbcVerificadorAssinatura.Size = new Size(610, 300);
            this.tbcVerificadorAssinatura.TabPages.Add(this.tpgAssinaturas);
            this.tbcVerificadorAssinatura.TabPages.Add(this.tpgVisualizacao);

            this.btnFechar = new Button();
            this.btnFechar.Text = "Fechar";
            this.btnFechar.Location = new Point(547, 404);
            this.btnFechar.DialogResult = DialogResult.OK;

            this.Controls.Add(this.tbcVerificadorAssinatura);
            this.Controls.Add(this.btnFechar);
            this.AcceptButton = this.btnFechar;
            this.ClientSize = new Size(634, 439);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Assinatura válida";
            this.ResumeLayout(false);
        }
    }
}
