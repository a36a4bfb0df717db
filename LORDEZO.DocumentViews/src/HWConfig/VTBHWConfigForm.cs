/*
 * Hosts the hardware configuration editor: a tree of hardware sections on the left and a pager on
 * the right with one page per section. The pages are created with the control and registered once.
 * Load rebuilds the tree from the project's HW manager, tagging nodes with the CPU record or
 * expansion objects, and hands the CAN and EtherCAT data to their pages. Selecting a node switches
 * the pager to the matching page. Project must be set before Load, because the tree build reads
 * the project and its current target without null checks.
 */
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.HWConfig;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Controls;
using LORDEZO.DocumentViews.HWConfig;

namespace LORDEZO.DocumentViews.HWConfig
{
    public partial class VTBHWConfigForm : UserControl
    {
        private TreeNode _cpuNode;
        private TreeNode _expansionsNode;
        private TreeNode _canNode;
        private TreeNode _ethercatNode;
        /// <summary>
        /// Each page instance lives as long as the control and is reused across tree rebuilds;
        /// selecting a node only changes which page is shown.
        /// </summary>
        private VTBHWTargetPage _targetPage = new VTBHWTargetPage();
        private VTBHWExpansionPage _expansionPage = new VTBHWExpansionPage();
        private VTBHWCanGeneralPage _canPage = new VTBHWCanGeneralPage();
        private VTBHWEthercatPage _ethercatPage = new VTBHWEthercatPage();
        private ELSAVIASettings _settings;
        private Velrazo.Core.Globalization.Locale _locale;
        private ELSAVIAProjectManager _project;

        public VTBHWConfigForm()
        {
            InitializeComponent();
            _settings = ELSAVIAServiceManager.SettingsService;
            _locale = ELSAVIAServiceManager.LocaleService;
            
            // 初始化页面
            InitializePages();
        }

        public ELSAVIAProjectManager Project
        {
            get { return _project; }
            set
            {
                // The expansion page gets the same project here, so both stay in step whenever the
                // project changes.
                _project = value;
                // 设置VTBHWExpansionPage的Project属性
                _expansionPage.Project = value;
            }
        }

        /// <summary>
        /// Null while no project is set; otherwise the project's HW manager, which UpdateHWTreeData
        /// reads directly.
        /// </summary>
        public VTBHWConfigManager HWManager
        {
            get
            {
                if (Project == null) return null;
                return Project.HWManager;
            }
        }

        public ELSAVIATargetHWManager TargetHWManager
        {
            get
            {
                if (Project == null) return null;
                if (Project.CurrentTarget == null) return null;
                return Project.CurrentTarget.HWManager;
            }
        }

        /// <summary>
        /// The path is not read; the tree is rebuilt from the HW data the project already holds, so
        /// Project must be set first.
        /// </summary>
        public void Load(string path)
        {
            // 直接使用项目中已加载的HW数据，而不是从文件路径加载
            UpdateHWTreeData();
        }
        
        public void SaveData()
        {
            // EtherCAT data is written only when the last tree build created the EtherCAT node,
            // that is, when the current target has EtherCAT; no other page is applied here.
            if (_ethercatNode != null)
                _ethercatPage.OnApply();
        }

        #region PROTECTED_MEMBERS            
        /// <summary>
        /// Rebuilds every node from scratch. HWManager and Project.CurrentTarget are used without
        /// null checks, so both must exist.
        /// </summary>
        protected void UpdateHWTreeData()
        {
            // 清空树形视图
            tvHWObjects.Nodes.Clear();

            // 创建CPU节点
            _cpuNode = tvHWObjects.Nodes.Add("CPU");
            _cpuNode.ImageIndex = 0;
            _cpuNode.SelectedImageIndex = 0;
            _cpuNode.Tag = HWManager.CPURecord;

            // Cleared so that AfterSelect and the expansion page never see a node left over from
            // an earlier build when the section is not created.
            _expansionsNode = null;
            // The section appears when the target supports expansions or when expansions are
            // already configured. For example, a target without expansion support that has two
            // saved expansions still lists both.
            if (Project.CurrentTarget.EnableExpansion || HWManager.Expansions.Count > 0)
            {
                _expansionsNode = tvHWObjects.Nodes.Add(_locale["@_Espansioni"]);
                _expansionsNode.ImageIndex = _expansionsNode.SelectedImageIndex = 1;
                foreach (ELSAVIATargetHWExpansion exp in HWManager.Expansions)
                {
                    TreeNode n = _expansionsNode.Nodes.Add(exp.Name);
                    n.ImageIndex = n.SelectedImageIndex = 1;
                    n.Tag = exp;
                }
            }

            // The CANOpen node is always added and carries no tag; AfterSelect recognises it by
            // reference.
            _canNode = tvHWObjects.Nodes.Add("CANOpen");
            _canNode.ImageIndex = _canNode.SelectedImageIndex = 2;
            _canPage.CanOpenManager = HWManager.CanOpenManager;

            _ethercatNode = null;
            if (Project.CurrentTarget.HasEthercat)
            {
                _ethercatNode = tvHWObjects.Nodes.Add("EtherCAT");
                _ethercatNode.ImageIndex = _ethercatNode.SelectedImageIndex = 3;
                // The page needs the project before LoadCfg, which reads the settings and the HW
                // manager through it.
                _ethercatPage.PrjManager = Project;
                _ethercatPage.LoadCfg();
            }

            // 更新VTBHWExpansionPage的引用
            _expansionPage.ObjectsTreeView = tvHWObjects;
            // Passed again after each rebuild so the page holds the current node, which is null
            // when the expansion section is absent.
            _expansionPage.ExpansionsNode = _expansionsNode;
        }

        /// <summary>
        /// Expansion objects and the expansions node go to the expansion page. Any other node goes
        /// to the target page, which gets null when the tag is not a ELSAVIATargetHWItem.
        /// </summary>
        private void tvHWObjects_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null)
                return;
            // CAN and EtherCAT are matched by reference first, since their nodes carry no tag.
            if (e.Node == _canNode || e.Node == _ethercatNode)
            {
                hwPager.CurrentPage = e.Node == _canNode ? (ELSAVIAPageBase)_canPage : _ethercatPage;
                return;
            }
            ELSAVIATargetHWExpansion exp = e.Node.Tag as ELSAVIATargetHWExpansion;
            // The expansions node itself has no tag, so exp is null and the expansion page opens
            // with nothing selected.
            if ((exp != null) || (e.Node == _expansionsNode))
            {
                _expansionPage.SelectedObject = exp;
                hwPager.CurrentPage = _expansionPage;

            }
            else
            {
                // The CPU node lands here, and its tag, the HW manager's CPURecord, is shown if it
                // is a ELSAVIATargetHWItem.
                ELSAVIATargetHWItem item = e.Node.Tag as ELSAVIATargetHWItem;
                if (item == null)
                {
                    hwPager.CurrentPage = _targetPage;
                    _targetPage.SelectedObject = null;
                }
                else
                {
                    hwPager.CurrentPage = _targetPage;
                    _targetPage.SelectedObject = item;
                }
            }
        }

        /// <summary>
        /// Registers the four pages once, from the constructor, and starts on the target page so
        /// the pager shows a page before any selection.
        /// </summary>
        private void InitializePages()
        {
            hwPager.AddPage(_targetPage);
            hwPager.AddPage(_expansionPage);
            hwPager.AddPage(_canPage);
            hwPager.AddPage(_ethercatPage);
            hwPager.CurrentPage = _targetPage;
        }
        #endregion
    }
}
