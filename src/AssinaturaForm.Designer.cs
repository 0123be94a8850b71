using AssinadorDigital.Util;

namespace AssinadorDigital
{
    partial class AssinaturaForm
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView treDiretorio;
        private System.Windows.Forms.ImageList ilsAllIconsFileExplorer;
        private System.Windows.Forms.GroupBox grpDiretorios;
        private System.Windows.Forms.ToolStrip tsAssinaturaAssinarOuDesassinar;
        protected System.Windows.Forms.ToolStripButton tsbAssinarOuDesassinar;
        protected System.Windows.Forms.GroupBox grpArquivos;
        private System.Windows.Forms.ListView lvwArquivos;
        private System.Windows.Forms.ColumnHeader colhNome;
        private System.Windows.Forms.ColumnHeader colhTipo;
        private System.Windows.Forms.ColumnHeader colhDiretorio;
        protected System.Windows.Forms.GroupBox grpArquivoSelecionado;
        protected System.Windows.Forms.Button btnAssinarOuDesassinar;
        private System.Windows.Forms.TextBox txtArquivoSelecionado;
        protected System.Windows.Forms.SaveFileDialog sfdArquivo;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssinaturaForm));
            this.treDiretorio = new System.Windows.Forms.TreeView();
            this.ilsAllIconsFileExplorer = new System.Windows.Forms.ImageList(this.components);
            this.grpDiretorios = new System.Windows.Forms.GroupBox();
            this.tsAssinaturaAssinarOuDesassinar = new System.Windows.Forms.ToolStrip();
            this.tsbAssinarOuDesassinar = new System.Windows.Forms.ToolStripButton();
            this.grpArquivos = new System.Windows.Forms.GroupBox();
            this.lvwArquivos = new System.Windows.Forms.ListView();
            this.colhNome = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colhTipo = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colhDiretorio = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.grpArquivoSelecionado = new System.Windows.Forms.GroupBox();
            this.txtArquivoSelecionado = new System.Windows.Forms.TextBox();
            this.btnAssinarOuDesassinar = new System.Windows.Forms.Button();
            this.sfdArquivo = new System.Windows.Forms.SaveFileDialog();
            this.grpDiretorios.SuspendLayout();
            this.tsAssinaturaAssinarOuDesassinar.SuspendLayout();
            this.grpArquivos.SuspendLayout();
            this.grpArquivoSelecionado.SuspendLayout();
            this.SuspendLayout();
            // 
            // treDiretorio
            // 
            this.treDiretorio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treDiretorio.ImageIndex = 0;
            this.treDiretorio.ImageList = this.ilsAllIconsFileExplorer;
            this.treDiretorio.Location = new System.Drawing.Point(3, 18);
            this.treDiretorio.Name = "treDiretorio";
            this.treDiretorio.SelectedImageIndex = 0;
            this.treDiretorio.Size = new System.Drawing.Size(303, 501);
            this.treDiretorio.TabIndex = 0;
            this.treDiretorio.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treDiretorio_BeforeExpand);
            this.treDiretorio.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treDiretorio_AfterSelect);
            // 
            // ilsAllIconsFileExplorer
            // 
            this.ilsAllIconsFileExplorer.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilsAllIconsFileExplorer.ImageStream")));
            this.ilsAllIconsFileExplorer.TransparentColor = System.Drawing.Color.Transparent;
            this.ilsAllIconsFileExplorer.Images.SetKeyName(0, "folder.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(1, "folder page.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(2, "1435604751_drive.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(3, "1435603921_drive_cd_empty.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(4, "1435603933_drive_cd.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(5, "1435604686_drive_disk.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(6, "1435604305_drive-network.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(7, "1435604567_drive_link.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(8, "1435604622_drive_error.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(9, "1435604726_drive_go.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(10, "1435604475_drive_delete.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(11, "1435604494_drive_burn.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(12, "folder lock.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(13, "page text.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(14, "page xml.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(15, "image.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(16, "file acrobat.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(17, "icon package.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(18, "icon package assinado.png");
            this.ilsAllIconsFileExplorer.Images.SetKeyName(19, "page text assinado.png");
            // 
            // grpDiretorios
            // 
            this.grpDiretorios.Controls.Add(this.treDiretorio);
            this.grpDiretorios.Location = new System.Drawing.Point(12, 28);
            this.grpDiretorios.Name = "grpDiretorios";
            this.grpDiretorios.Size = new System.Drawing.Size(309, 522);
            this.grpDiretorios.TabIndex = 1;
            this.grpDiretorios.TabStop = false;
            this.grpDiretorios.Text = "1 - Selecione o diretório";
            // 
            // tsAssinaturaAssinarOuDesassinar
            // 
            this.tsAssinaturaAssinarOuDesassinar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAssinarOuDesassinar});
            this.tsAssinaturaAssinarOuDesassinar.Location = new System.Drawing.Point(0, 0);
            this.tsAssinaturaAssinarOuDesassinar.Name = "tsAssinaturaAssinarOuDesassinar";
            this.tsAssinaturaAssinarOuDesassinar.Size = new System.Drawing.Size(784, 25);
            this.tsAssinaturaAssinarOuDesassinar.TabIndex = 2;
            // 
            // tsbAssinarOuDesassinar
            // 
            this.tsbAssinarOuDesassinar.Image = global::AssinadorDigital.Properties.Resources.adicionarAssinatura;
            this.tsbAssinarOuDesassinar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAssinarOuDesassinar.Name = "tsbAssinarOuDesassinar";
            this.tsbAssinarOuDesassinar.Size = new System.Drawing.Size(136, 22);
            this.tsbAssinarOuDesassinar.Text = "Assinar Digitalmente";
            this.tsbAssinarOuDesassinar.Click += new System.EventHandler(this.btnAssinarOuDesassinar_Click);
            // 
            // grpArquivos
            // 
            this.grpArquivos.Controls.Add(this.lvwArquivos);
            this.grpArquivos.Location = new System.Drawing.Point(327, 28);
            this.grpArquivos.Name = "grpArquivos";
            this.grpArquivos.Size = new System.Drawing.Size(445, 257);
            this.grpArquivos.TabIndex = 3;
            this.grpArquivos.TabStop = false;
            this.grpArquivos.Text = "2 - Selecione o arquivo";
            // 
            // lvwArquivos
            // 
            this.lvwArquivos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhNome,
            this.colhTipo,
            this.colhDiretorio});
            this.lvwArquivos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwArquivos.Location = new System.Drawing.Point(3, 18);
            this.lvwArquivos.Name = "lvwArquivos";
            this.lvwArquivos.Size = new System.Drawing.Size(439, 236);
            this.lvwArquivos.SmallImageList = this.ilsAllIconsFileExplorer;
            this.lvwArquivos.TabIndex = 0;
            this.lvwArquivos.UseCompatibleStateImageBehavior = false;
            this.lvwArquivos.View = System.Windows.Forms.View.Details;
            this.lvwArquivos.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvwArquivos_ItemSelectionChanged);
            // 
            // colhNome
            // 
            this.colhNome.Text = "Arquivo";
            this.colhNome.Width = 175;
            // 
            // colhTipo
            // 
            this.colhTipo.Text = "Tipo";
            this.colhTipo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colhTipo.Width = 50;
            // 
            // colhDiretorio
            // 
            this.colhDiretorio.Text = "Diretório";
            this.colhDiretorio.Width = 190;
            // 
            // grpArquivoSelecionado
            // 
            this.grpArquivoSelecionado.Controls.Add(this.txtArquivoSelecionado);
            this.grpArquivoSelecionado.Controls.Add(this.btnAssinarOuDesassinar);
            this.grpArquivoSelecionado.Location = new System.Drawing.Point(330, 292);
            this.grpArquivoSelecionado.Name = "grpArquivoSelecionado";
            this.grpArquivoSelecionado.Size = new System.Drawing.Size(439, 109);
            this.grpArquivoSelecionado.TabIndex = 4;
            this.grpArquivoSelecionado.TabStop = false;
            this.grpArquivoSelecionado.Text = "3 - Arquivo selecionado";
            // 
            // txtArquivoSelecionado
            // 
            this.txtArquivoSelecionado.Location = new System.Drawing.Point(6, 21);
            this.txtArquivoSelecionado.Name = "txtArquivoSelecionado";
            this.txtArquivoSelecionado.ReadOnly = true;
            this.txtArquivoSelecionado.Size = new System.Drawing.Size(427, 22);
            this.txtArquivoSelecionado.TabIndex = 2;
            // 
            // btnAssinarOuDesassinar
            // 
            this.btnAssinarOuDesassinar.Image = global::AssinadorDigital.Properties.Resources.adicionarAssinatura;
            this.btnAssinarOuDesassinar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAssinarOuDesassinar.Location = new System.Drawing.Point(284, 80);
            this.btnAssinarOuDesassinar.Name = "btnAssinarOuDesassinar";
            this.btnAssinarOuDesassinar.Size = new System.Drawing.Size(149, 23);
            this.btnAssinarOuDesassinar.TabIndex = 1;
            this.btnAssinarOuDesassinar.Text = "Assinar Digitalmente";
            this.btnAssinarOuDesassinar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAssinarOuDesassinar.UseVisualStyleBackColor = true;
            this.btnAssinarOuDesassinar.Click += new System.EventHandler(this.btnAssinarOuDesassinar_Click);
            // 
            // AssinaturaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.grpArquivoSelecionado);
            this.Controls.Add(this.grpArquivos);
            this.Controls.Add(this.tsAssinaturaAssinarOuDesassinar);
            this.Controls.Add(this.grpDiretorios);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AssinaturaForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Adicionar Assinatura no Arquivo";
            this.Load += new System.EventHandler(this.AssinaturaForm_Load);
            this.grpDiretorios.ResumeLayout(false);
            this.tsAssinaturaAssinarOuDesassinar.ResumeLayout(false);
            this.tsAssinaturaAssinarOuDesassinar.PerformLayout();
            this.grpArquivos.ResumeLayout(false);
            this.grpArquivoSelecionado.ResumeLayout(false);
            this.grpArquivoSelecionado.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
