using System.ComponentModel;
using System.Windows.Forms;

namespace PxEtCatConfig
{
    partial class MainCtrl
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private IContainer components;

        internal TreeView ActualConfig;
        internal ImageList imageList1;
        private OpenFileDialog OpenXml;
        private SaveFileDialog SaveFile;
        private ToolTip toolTip2;
        private PxPager pxPager;
        private SplitContainer splitContainer;

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainCtrl));
            ActualConfig = new TreeView();
            imageList1 = new ImageList(components);
            OpenXml = new OpenFileDialog();
            SaveFile = new SaveFileDialog();
            toolTip2 = new ToolTip(components);
            splitContainer = new SplitContainer();
            pxPager = new PxPager();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // ActualConfig
            // 
            ActualConfig.Dock = DockStyle.Fill;
            ActualConfig.HideSelection = false;
            ActualConfig.ImageIndex = 0;
            ActualConfig.ImageList = imageList1;
            ActualConfig.Location = new System.Drawing.Point(0, 0);
            ActualConfig.Name = "ActualConfig";
            ActualConfig.SelectedImageIndex = 1;
            ActualConfig.Size = new System.Drawing.Size(194, 576);
            ActualConfig.TabIndex = 1;
            ActualConfig.BeforeSelect += new TreeViewCancelEventHandler(ActualConfig_BeforeSelect);
            ActualConfig.AfterSelect += new TreeViewEventHandler(ActualConfig_AfterSelect);
            ActualConfig.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(ActualConfig_NodeMouseDoubleClick);
            // 
            // imageList1
            // 
            imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            // Blank placeholders when the resources hold no image stream.
            for (int i = imageList1.Images.Count; i < 18; i++) imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            imageList1.TransparentColor = System.Drawing.Color.Transparent;
            imageList1.Images.SetKeyName(0, "Master.png");
            imageList1.Images.SetKeyName(1, "Slave.png");
            imageList1.Images.SetKeyName(2, "info.png");
            imageList1.Images.SetKeyName(3, "InitCmds.png");
            imageList1.Images.SetKeyName(4, "Data.png");
            imageList1.Images.SetKeyName(5, "InitCmd.png");
            imageList1.Images.SetKeyName(6, "MailBox.png");
            imageList1.Images.SetKeyName(7, "Send.png");
            imageList1.Images.SetKeyName(8, "Receive.png");
            imageList1.Images.SetKeyName(9, "Protocol.png");
            imageList1.Images.SetKeyName(10, "ProcessData.png");
            imageList1.Images.SetKeyName(11, "Cyclic.png");
            imageList1.Images.SetKeyName(12, "Command.png");
            imageList1.Images.SetKeyName(13, "Inputs.png");
            imageList1.Images.SetKeyName(14, "Outputs.png");
            imageList1.Images.SetKeyName(15, "Variable.png");
            imageList1.Images.SetKeyName(16, "Data_edit.png");
            imageList1.Images.SetKeyName(17, "Dc.png");
            // 
            // OpenXml
            // 
            OpenXml.FileName = "*.xml";
            // 
            // toolTip2
            // 
            toolTip2.IsBalloon = true;
            toolTip2.ShowAlways = true;
            toolTip2.ToolTipIcon = ToolTipIcon.Info;
            toolTip2.ToolTipTitle = "Informazioni Su";
            // 
            // splitContainer
            // 
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.FixedPanel = FixedPanel.Panel2;
            splitContainer.Location = new System.Drawing.Point(0, 0);
            splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.Controls.Add(ActualConfig);
            // 
            // splitContainer.Panel2
            // 
            splitContainer.Panel2.Controls.Add(pxPager);
            splitContainer.Size = new System.Drawing.Size(571, 576);
            splitContainer.SplitterDistance = 194;
            splitContainer.TabIndex = 6;
            // 
            // pxPager
            // 
            pxPager.ApplyDataOnChange = true;
            pxPager.CurrentPage = null;
            pxPager.Dock = DockStyle.Fill;
            pxPager.Location = new System.Drawing.Point(0, 0);
            pxPager.Name = "pxPager";
            pxPager.Size = new System.Drawing.Size(373, 576);
            pxPager.TabIndex = 5;
            // 
            // MainCtrl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.Controls.Add(splitContainer);
            this.Name = "MainCtrl";
            this.Size = new System.Drawing.Size(571, 576);
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
