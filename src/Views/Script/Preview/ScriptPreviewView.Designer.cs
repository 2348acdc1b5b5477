using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Script.Preview
{
    partial class ScriptPreviewView
    {
        private Panel panel1;
        private Panel panel2;
        private Label lbInfo;
        private BindingSource scriptTextBindingSource;
        private Panel panel3;
        private Panel panel4;
        private RichTextBox rtbPreview;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (this.Reusable)
            {
            }
            else
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
        }

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptPreviewView));
            panel1 = new System.Windows.Forms.Panel();
            lbInfo = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            panel4 = new System.Windows.Forms.Panel();
            rtbPreview = new System.Windows.Forms.RichTextBox();
            scriptTextBindingSource = new System.Windows.Forms.BindingSource(components);
            panel3 = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)scriptTextBindingSource).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            panel1.Controls.Add(lbInfo);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // lbInfo
            // 
            lbInfo.BackColor = System.Drawing.Color.WhiteSmoke;
            resources.ApplyResources(lbInfo, "lbInfo");
            lbInfo.Name = "lbInfo";
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            panel2.Controls.Add(panel4);
            panel2.Controls.Add(panel3);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // panel4
            // 
            panel4.BackColor = System.Drawing.Color.WhiteSmoke;
            panel4.Controls.Add(rtbPreview);
            resources.ApplyResources(panel4, "panel4");
            panel4.Name = "panel4";
            // 
            // rtbPreview
            // 
            rtbPreview.BackColor = System.Drawing.Color.WhiteSmoke;
            rtbPreview.BorderStyle = System.Windows.Forms.BorderStyle.None;
            rtbPreview.DataBindings.Add(new System.Windows.Forms.Binding("Text", scriptTextBindingSource, "ScriptText", true));
            resources.ApplyResources(rtbPreview, "rtbPreview");
            rtbPreview.Name = "rtbPreview";
            rtbPreview.ReadOnly = true;
            // 
            // scriptTextBindingSource
            // 
            scriptTextBindingSource.DataSource = typeof(ScriptPreviewModel);
            // 
            // panel3
            // 
            panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(panel3, "panel3");
            panel3.Name = "panel3";
            // 
            // ScriptPreviewView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panel2);
            Controls.Add(panel1);
            Name = "ScriptPreviewView";
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)scriptTextBindingSource).EndInit();
            ResumeLayout(false);

        }
    }
}
