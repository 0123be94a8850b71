/*
 * Borderless, double-buffered splash window with a 258×225 client area, centered on the screen,
 * showing the bg resource image centered on a white background. It adds nothing beyond the
 * designer setup and the standard disposal of designer components.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AssinadorDigital
{
    /// <summary>
    /// SplashScreen Form
    /// </summary>
    public class SplashScreenForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructors.
        /// <summary>
        /// SplashScreen Constructor
        /// </summary>
        public SplashScreenForm()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Cleaning up.
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is only created by the designer when the form holds components needing
            // disposal, hence the null check.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code.
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreenForm));
            this.SuspendLayout();
            // 
            // SplashScreenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::AssinadorDigital.Properties.Resources.bg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(258, 225);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SplashScreenForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Veltavia - Webveltavia Assinador Digital";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
