namespace AssinadorDigital
{
    partial class PrincipalForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrincipalForm));
            this.msiPrincipal = new System.Windows.Forms.MenuStrip();
            this.tsmArquivo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiArquivoMinimizarBandeja = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiArquivoSair = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAssinatura = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAssinaturaVerificar = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAssinaturaCertidaoVerificar = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAssinaturaDocumentoVerificar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAssinaturaAdicionar = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAssinaturaCertidaoAssinar = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAssinaturaDocumentoAssinar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAssinaturaRemover = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAssinaturaCertidaoRemover = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAssinaturaDocumentoRemover = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmManuais = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiManuaisCRC = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiManuaisUINascimento = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiManuaisUIObito = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiManuaisUINatimorto = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAjuda = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAjudaAjuda = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAjudaReportarBug = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAjudaAtualizarAssinador = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAjudaSobre = new System.Windows.Forms.ToolStripMenuItem();
            this.staPrincipal = new System.Windows.Forms.StatusStrip();
            this.tsslVersao = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslVersaoValor = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslDataHora = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnAtualizarVersao = new System.Windows.Forms.Button();
            this.grpNoticias = new System.Windows.Forms.GroupBox();
            this.lstNoticias = new System.Windows.Forms.ListBox();
            this.msiPrincipal.SuspendLayout();
            this.staPrincipal.SuspendLayout();
            this.grpNoticias.SuspendLayout();
            this.SuspendLayout();
            // 
            // msiPrincipal
            // 
            this.msiPrincipal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmArquivo,
            this.tsmAssinatura,
            this.tsmManuais,
            this.tsmAjuda});
            resources.ApplyResources(this.msiPrincipal, "msiPrincipal");
            this.msiPrincipal.Name = "msiPrincipal";
            // 
            // tsmArquivo
            // 
            this.tsmArquivo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiArquivoMinimizarBandeja,
            this.tsmiArquivoSair});
            this.tsmArquivo.Name = "tsmArquivo";
            resources.ApplyResources(this.tsmArquivo, "tsmArquivo");
            // 
            // tsmiArquivoMinimizarBandeja
            // 
            this.tsmiArquivoMinimizarBandeja.Image = global::AssinadorDigital.Properties.Resources.minimise_16;
            this.tsmiArquivoMinimizarBandeja.Name = "tsmiArquivoMinimizarBandeja";
            resources.ApplyResources(this.tsmiArquivoMinimizarBandeja, "tsmiArquivoMinimizarBandeja");
            this.tsmiArquivoMinimizarBandeja.Click += new System.EventHandler(this.tsmiArquivoMinimizarNaBandeja_Click);
            // 
            // tsmiArquivoSair
            // 
            this.tsmiArquivoSair.Image = global::AssinadorDigital.Properties.Resources.sair;
            this.tsmiArquivoSair.Name = "tsmiArquivoSair";
            resources.ApplyResources(this.tsmiArquivoSair, "tsmiArquivoSair");
            this.tsmiArquivoSair.Click += new System.EventHandler(this.tsmiArquivoSair_Click);
            // 
            // tsmAssinatura
            // 
            this.tsmAssinatura.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAssinaturaVerificar,
            this.toolStripSeparator2,
            this.tsmiAssinaturaAdicionar,
            this.toolStripSeparator1,
            this.tsmiAssinaturaRemover});
            this.tsmAssinatura.Name = "tsmAssinatura";
            resources.ApplyResources(this.tsmAssinatura, "tsmAssinatura");
            // 
            // tsmiAssinaturaVerificar
            // 
            this.tsmiAssinaturaVerificar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAssinaturaCertidaoVerificar,
            this.tsmiAssinaturaDocumentoVerificar});
            this.tsmiAssinaturaVerificar.Image = global::AssinadorDigital.Properties.Resources.verificarAssinatura;
            this.tsmiAssinaturaVerificar.Name = "tsmiAssinaturaVerificar";
            resources.ApplyResources(this.tsmiAssinaturaVerificar, "tsmiAssinaturaVerificar");
            // 
            // tsmiAssinaturaCertidaoVerificar
            // 
            this.tsmiAssinaturaCertidaoVerificar.Name = "tsmiAssinaturaCertidaoVerificar";
            resources.ApplyResources(this.tsmiAssinaturaCertidaoVerificar, "tsmiAssinaturaCertidaoVerificar");
            this.tsmiAssinaturaCertidaoVerificar.Click += new System.EventHandler(this.tsmiAssinaturaCertidaoVerificar_Click);
            // 
            // tsmiAssinaturaDocumentoVerificar
            // 
            this.tsmiAssinaturaDocumentoVerificar.Name = "tsmiAssinaturaDocumentoVerificar";
            resources.ApplyResources(this.tsmiAssinaturaDocumentoVerificar, "tsmiAssinaturaDocumentoVerificar");
            this.tsmiAssinaturaDocumentoVerificar.Click += new System.EventHandler(this.tsmiAssinaturaDocumentoVerificar_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsmiAssinaturaAdicionar
            // 
            this.tsmiAssinaturaAdicionar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAssinaturaCertidaoAssinar,
            this.tsmiAssinaturaDocumentoAssinar});
            this.tsmiAssinaturaAdicionar.Image = global::AssinadorDigital.Properties.Resources.adicionarAssinatura;
            this.tsmiAssinaturaAdicionar.Name = "tsmiAssinaturaAdicionar";
            resources.ApplyResources(this.tsmiAssinaturaAdicionar, "tsmiAssinaturaAdicionar");
            // 
            // tsmiAssinaturaCertidaoAssinar
            // 
            this.tsmiAssinaturaCertidaoAssinar.Name = "tsmiAssinaturaCertidaoAssinar";
            resources.ApplyResources(this.tsmiAssinaturaCertidaoAssinar, "tsmiAssinaturaCertidaoAssinar");
            this.tsmiAssinaturaCertidaoAssinar.Click += new System.EventHandler(this.tsmiAssinaturaCertidaoAssinar_Click);
            // 
            // tsmiAssinaturaDocumentoAssinar
            // 
            this.tsmiAssinaturaDocumentoAssinar.Name = "tsmiAssinaturaDocumentoAssinar";
            resources.ApplyResources(this.tsmiAssinaturaDocumentoAssinar, "tsmiAssinaturaDocumentoAssinar");
            this.tsmiAssinaturaDocumentoAssinar.Click += new System.EventHandler(this.tsmiAssinaturaDocumentoAssinar_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsmiAssinaturaRemover
            // 
            this.tsmiAssinaturaRemover.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAssinaturaCertidaoRemover,
            this.tsmiAssinaturaDocumentoRemover});
            this.tsmiAssinaturaRemover.Image = global::AssinadorDigital.Properties.Resources.removerAssinatura;
            this.tsmiAssinaturaRemover.Name = "tsmiAssinaturaRemover";
            resources.ApplyResources(this.tsmiAssinaturaRemover, "tsmiAssinaturaRemover");
            // 
            // tsmiAssinaturaCertidaoRemover
            // 
            this.tsmiAssinaturaCertidaoRemover.Name = "tsmiAssinaturaCertidaoRemover";
            resources.ApplyResources(this.tsmiAssinaturaCertidaoRemover, "tsmiAssinaturaCertidaoRemover");
            this.tsmiAssinaturaCertidaoRemover.Click += new System.EventHandler(this.tsmiAssinaturaCertidaoRemover_Click);
            // 
            // tsmiAssinaturaDocumentoRemover
            // 
            this.tsmiAssinaturaDocumentoRemover.Name = "tsmiAssinaturaDocumentoRemover";
            resources.ApplyResources(this.tsmiAssinaturaDocumentoRemover, "tsmiAssinaturaDocumentoRemover");
            this.tsmiAssinaturaDocumentoRemover.Click += new System.EventHandler(this.tsmiAssinaturaDocumentoRemover_Click);
            // 
            // tsmManuais
            // 
            this.tsmManuais.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiManuaisCRC,
            this.tsmiManuaisUINascimento,
            this.tsmiManuaisUIObito,
            this.tsmiManuaisUINatimorto});
            this.tsmManuais.Name = "tsmManuais";
            resources.ApplyResources(this.tsmManuais, "tsmManuais");
            // 
            // tsmiManuaisCRC
            // 
            this.tsmiManuaisCRC.Image = global::AssinadorDigital.Properties.Resources.manual;
            this.tsmiManuaisCRC.Name = "tsmiManuaisCRC";
            resources.ApplyResources(this.tsmiManuaisCRC, "tsmiManuaisCRC");
            this.tsmiManuaisCRC.Click += new System.EventHandler(this.tsmiManuaisCRC_Click);
            // 
            // tsmiManuaisUINascimento
            // 
            this.tsmiManuaisUINascimento.Image = global::AssinadorDigital.Properties.Resources.manual;
            this.tsmiManuaisUINascimento.Name = "tsmiManuaisUINascimento";
            resources.ApplyResources(this.tsmiManuaisUINascimento, "tsmiManuaisUINascimento");
            this.tsmiManuaisUINascimento.Click += new System.EventHandler(this.tsmiManuaisUINascimento_Click);
            // 
            // tsmiManuaisUIObito
            // 
            this.tsmiManuaisUIObito.Image = global::AssinadorDigital.Properties.Resources.manual;
            this.tsmiManuaisUIObito.Name = "tsmiManuaisUIObito";
            resources.ApplyResources(this.tsmiManuaisUIObito, "tsmiManuaisUIObito");
            this.tsmiManuaisUIObito.Click += new System.EventHandler(this.tsmiManuaisUIObito_Click);
            // 
            // tsmiManuaisUINatimorto
            // 
            this.tsmiManuaisUINatimorto.Image = global::AssinadorDigital.Properties.Resources.manual;
            this.tsmiManuaisUINatimorto.Name = "tsmiManuaisUINatimorto";
            resources.ApplyResources(this.tsmiManuaisUINatimorto, "tsmiManuaisUINatimorto");
            this.tsmiManuaisUINatimorto.Click += new System.EventHandler(this.tsmiManuaisUINatimorto_Click);
            // 
            // tsmAjuda
            // 
            this.tsmAjuda.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAjudaAjuda,
            this.tsmiAjudaReportarBug,
            this.tsmiAjudaAtualizarAssinador,
            this.toolStripSeparator3,
            this.tsmiAjudaSobre});
            this.tsmAjuda.Name = "tsmAjuda";
            resources.ApplyResources(this.tsmAjuda, "tsmAjuda");
            // 
            // tsmiAjudaAjuda
            // 
            this.tsmiAjudaAjuda.Name = "tsmiAjudaAjuda";
            resources.ApplyResources(this.tsmiAjudaAjuda, "tsmiAjudaAjuda");
            this.tsmiAjudaAjuda.Click += new System.EventHandler(this.tsmiAjudaAjuda_Click);
            // 
            // tsmiAjudaReportarBug
            // 
            this.tsmiAjudaReportarBug.Image = global::AssinadorDigital.Properties.Resources.bug;
            this.tsmiAjudaReportarBug.Name = "tsmiAjudaReportarBug";
            resources.ApplyResources(this.tsmiAjudaReportarBug, "tsmiAjudaReportarBug");
            this.tsmiAjudaReportarBug.Click += new System.EventHandler(this.tsmiAjudaReportarBug_Click);
            // 
            // tsmiAjudaAtualizarAssinador
            // 
            this.tsmiAjudaAtualizarAssinador.Image = global::AssinadorDigital.Properties.Resources.update_available;
            this.tsmiAjudaAtualizarAssinador.Name = "tsmiAjudaAtualizarAssinador";
            resources.ApplyResources(this.tsmiAjudaAtualizarAssinador, "tsmiAjudaAtualizarAssinador");
            this.tsmiAjudaAtualizarAssinador.Click += new System.EventHandler(this.tsmiAjudaAtualizarAssinador_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsmiAjudaSobre
            // 
            this.tsmiAjudaSobre.Image = global::AssinadorDigital.Properties.Resources.sobre;
            this.tsmiAjudaSobre.Name = "tsmiAjudaSobre";
            resources.ApplyResources(this.tsmiAjudaSobre, "tsmiAjudaSobre");
            this.tsmiAjudaSobre.Click += new System.EventHandler(this.tsmiAjudaSobre_Click);
            // 
            // staPrincipal
            // 
            this.staPrincipal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslVersao,
            this.tsslVersaoValor,
            this.tsslDataHora});
            resources.ApplyResources(this.staPrincipal, "staPrincipal");
            this.staPrincipal.Name = "staPrincipal";
            this.staPrincipal.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.staPrincipal.SizingGrip = false;
            // 
            // tsslVersao
            // 
            this.tsslVersao.Name = "tsslVersao";
            resources.ApplyResources(this.tsslVersao, "tsslVersao");
            // 
            // tsslVersaoValor
            // 
            this.tsslVersaoValor.Name = "tsslVersaoValor";
            resources.ApplyResources(this.tsslVersaoValor, "tsslVersaoValor");
            // 
            // tsslDataHora
            // 
            this.tsslDataHora.Margin = new System.Windows.Forms.Padding(543, 3, 0, 2);
            this.tsslDataHora.Name = "tsslDataHora";
            resources.ApplyResources(this.tsslDataHora, "tsslDataHora");
            // 
            // btnAtualizarVersao
            // 
            this.btnAtualizarVersao.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnAtualizarVersao, "btnAtualizarVersao");
            this.btnAtualizarVersao.Image = global::AssinadorDigital.Properties.Resources.AssinadorUpdate;
            this.btnAtualizarVersao.Name = "btnAtualizarVersao";
            this.btnAtualizarVersao.UseVisualStyleBackColor = false;
            this.btnAtualizarVersao.Click += new System.EventHandler(this.tsmiAjudaAtualizarAssinador_Click);
            // 
            // grpNoticias
            // 
            this.grpNoticias.Controls.Add(this.lstNoticias);
            resources.ApplyResources(this.grpNoticias, "grpNoticias");
            this.grpNoticias.Name = "grpNoticias";
            this.grpNoticias.TabStop = false;
            // 
            // lstNoticias
            // 
            this.lstNoticias.BackColor = System.Drawing.Color.White;
            this.lstNoticias.FormattingEnabled = true;
            resources.ApplyResources(this.lstNoticias, "lstNoticias");
            this.lstNoticias.Name = "lstNoticias";
            // 
            // PrincipalForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::AssinadorDigital.Properties.Resources.bg_main;
            this.Controls.Add(this.grpNoticias);
            this.Controls.Add(this.btnAtualizarVersao);
            this.Controls.Add(this.staPrincipal);
            this.Controls.Add(this.msiPrincipal);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.msiPrincipal;
            this.Name = "PrincipalForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrincipalForm_FormClosing);
            this.Load += new System.EventHandler(this.PrincipalForm_Load);
            this.msiPrincipal.ResumeLayout(false);
            this.msiPrincipal.PerformLayout();
            this.staPrincipal.ResumeLayout(false);
            this.staPrincipal.PerformLayout();
            this.grpNoticias.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip msiPrincipal;
        private System.Windows.Forms.ToolStripMenuItem tsmArquivo;
        private System.Windows.Forms.ToolStripMenuItem tsmAssinatura;
        private System.Windows.Forms.ToolStripMenuItem tsmAjuda;
        private System.Windows.Forms.ToolStripMenuItem tsmiAjudaAtualizarAssinador;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmiAjudaSobre;
        private System.Windows.Forms.ToolStripMenuItem tsmiAjudaAjuda;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiArquivoSair;
        private System.Windows.Forms.ToolStripMenuItem tsmiAssinaturaVerificar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiAjudaReportarBug;
        private System.Windows.Forms.ToolStripMenuItem tsmiAssinaturaAdicionar;
        private System.Windows.Forms.ToolStripMenuItem tsmiAssinaturaRemover;
        private System.Windows.Forms.ToolStripMenuItem tsmiAssinaturaCertidaoAssinar;
        private System.Windows.Forms.ToolStripMenuItem tsmiAssinaturaCertidaoRemover;
        private System.Windows.Forms.ToolStripMenuItem tsmiAssinaturaCertidaoVerificar;
        private System.Windows.Forms.ToolStripMenuItem tsmManuais;
        private System.Windows.Forms.ToolStripMenuItem tsmiManuaisUINascimento;
        private System.Windows.Forms.ToolStripMenuItem tsmiManuaisCRC;
        private System.Windows.Forms.ToolStripMenuItem tsmiManuaisUIObito;
        private System.Windows.Forms.ToolStripMenuItem tsmiManuaisUINatimorto;
        private System.Windows.Forms.ToolStripMenuItem tsmiAssinaturaDocumentoVerificar;
        private System.Windows.Forms.ToolStripMenuItem tsmiAssinaturaDocumentoAssinar;
        private System.Windows.Forms.ToolStripMenuItem tsmiAssinaturaDocumentoRemover;
        private System.Windows.Forms.StatusStrip staPrincipal;
        private System.Windows.Forms.ToolStripStatusLabel tsslVersao;
        private System.Windows.Forms.ToolStripStatusLabel tsslVersaoValor;
        private System.Windows.Forms.ToolStripStatusLabel tsslDataHora;
        private System.Windows.Forms.ToolStripMenuItem tsmiArquivoMinimizarBandeja;
        private System.Windows.Forms.Button btnAtualizarVersao;
        private System.Windows.Forms.GroupBox grpNoticias;
        private System.Windows.Forms.ListBox lstNoticias;
    }
}
