/*
 * Edits one coordinate-datum parameter set, held in datumPar, through a tabbed WinForms user
 * control, and stores it as a .dam text file named after the datum in GeoPath. The host sets
 * SysPath, GeoPath and ProjPath and then calls InitControl. InitControl loads the ellipsoid table
 * once into tempPar, fills the selectors from resource strings and from grid files found in
 * SysPath, and lists the .dam files already in GeoPath. Loading goes through ReadDatum, which
 * replaces datumPar, and ShowDatum, which pushes every field into the controls; selector handlers
 * rebuild the two-column parameter lists and write the chosen model index straight into datumPar.
 * Values typed into the floating editor boxes reach datumPar only when a list row is deselected,
 * the tab or model changes, or EnterValue runs, which SaveDatumFromUI and SaveDatumAs call before
 * writing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using QUADATIA.CoordLib;
using System.IO;

namespace QUADATIA.CoordSetCE
{
	/// <summary>
	/// The parameter lists use their first column as a key. Commit code compares row labels with
	/// resource strings, or with the literal letters A–F, X0 and Y0 for the height polynomial.
	/// Refresh code such as cBPaneListUpdate, ShowXYGridHead and ShowHGridHead instead writes by
	/// row position. A change to the rows a handler builds therefore has to keep both the label
	/// texts and the row order consistent with every reader of that list.
	/// </summary>
	public class CoordSetCE : System.Windows.Forms.UserControl
	{
        #region Members defintion
        /// <summary>
        /// Raised with the handler's own sender and event args after comboBox1_SelectedIndexChanged
        /// or datumNamemi_Click has read and shown a datum successfully; LoadDatum, LoadDatumFile
        /// and btAddPredefined_Click load without raising it.
        /// </summary>
        public event EventHandler OnLoadNewFile;
		public string [] ArrayCountry;
		private TabControl tabCtrlPar;
		private TabPage tabEllips;
		private TabPage tabProj;
		private TabPage tabConvert;
		private TabPage tabPane;
		private TabPage tabHFix;
		private Label label1;
		private ComboBox cBSEllipse;
		private Label label3;
		private Label label2;
		private TextBox textDF;
		private TextBox textDA;
		private Label label4;
		private Label label5;
		private Label label6;
		private ComboBox cBDEllipse;
		private TextBox textSF;
		private TextBox textSA;
		private Label label7;
		private ComboBox cBProjection;
		private Label label16;
		private ComboBox cBConvert;
		private Label label28;
		private ComboBox cBPane;
		private Label labelPane;
		private ComboBox cBXYGridFile;
		private ListView listXYGrid;
		private ColumnHeader cHName;
		private ColumnHeader cHData;
		#endregion

		public int cBCountrysSelectedIndex=-1;
		/// <summary>
		/// Starts true. Loading and every handler that changes datumPar or a displayed value set it
		/// false. Only SaveDatumFromUI, SaveDatumWithoutCheck and buttonSave_Click set it back to
		/// true, so SaveDatum and SaveDatumAs leave it as it was.
		/// </summary>
		public bool IsSaved = true;

		#region Datum Parameter
		/// <summary>
		/// The live parameter set: combo handlers read its sub-objects to build rows and write
		/// model indexes and edited values into it. ReadDatum, btAddPredefined_Click and the
		/// failure path of comboBox1_SelectedIndexChanged replace it with a new object. An editor
		/// still bound to one of its sub-objects must then be rebound, which ShowDatum does for the
		/// selected models through cBConvertListUpdate and cBPaneListUpdate.
		/// </summary>
		public QUADATIADatumPar datumPar = new QUADATIADatumPar();
		/// <summary>
		/// Its pEllipser array is indexed directly by the selected index of both ellipsoid combos.
		/// ShowEllipses must therefore add the names in array order, and the stored SouceEllips and
		/// LocalEllips indexes must stay inside the array.
		/// </summary>
		public QUADATIATempPar tempPar = new QUADATIATempPar();	//-- 填充缓冲区
		private string m_szDatumName = string.Empty;
		private string szEllipseFile = string.Empty;
		private string szCountryFile = string.Empty;
        /// <summary>
        /// Backing field for GeoPath: the folder searched for .dam files by InitDatumFile, the
        /// target of every save, and the folder every load method here reads from.
        /// </summary>
        private string m_szGeoPath = string.Empty;
        /// <summary>
        /// Backing field for SysPath: the folder that must hold Ellipse.csv and the grid files
        /// (*.ggf, *.zgf, *.bin, *.grd) listed by InitPane and InitHFix. It is also handed to the
        /// DatumReader grid-header readers.
        /// </summary>
        private string m_szSysPath = string.Empty;
        /// <summary>
        /// Backing field for ProjPath, an optional second folder. After a successful write, the
        /// save methods copy the .dam file there, overwriting any copy, when the folder exists.
        /// </summary>
        private string m_szProjPath = string.Empty;
        #region Properties
        /// <summary>
        /// Combined with GeoPath and ".dam" by ShowDatum for its read-only check and by SaveDatum.
        /// Loads set it to the loaded name, EnterValue sets it from the name box, and the save
        /// methods set it to the name just written.
        /// </summary>
        public string DatumName
        {
            get { return m_szDatumName; }
            set { m_szDatumName = value; }
        }
        public string GeoPath
        {
            get { return m_szGeoPath; }
            set { m_szGeoPath = value; }
        }
        public string SysPath
        {
            get { return m_szSysPath; }
            set { m_szSysPath = value; }
        }
        public string ProjPath
        {
            get { return m_szProjPath; }
            set { m_szProjPath = value; }
        }
        /// <summary>
        /// Mirrors the name box's ReadOnly flag. SaveDatumFromUI skips its overwrite prompt while
        /// the box is read-only, so a host that locks the name gets the existing file rewritten
        /// without being asked.
        /// </summary>
        public bool IsReadOnlyDatumName
        {
            get { return tbDatumNames.ReadOnly; }
            set { tbDatumNames.ReadOnly = value; }
        }
        #endregion
		#endregion

        /// <summary>
        /// Row index last opened for editing, shared by all three list selection handlers.
        /// tabCtrlPar_SelectedIndexChanged resets it to -1, so a deselect event in one tab's list
        /// cannot commit against a row index taken from another list.
        /// </summary>
        int nOldSelect = -1;
        /// <summary>
        /// Per-list copies of the last edited row, read by the *_EnterValue methods. Unlike
        /// nOldSelect they survive tab changes, so a pending edit can still be committed from
        /// tabCtrlPar_SelectedIndexChanged after nOldSelect has been reset.
        /// </summary>
        int nOldSelect_Projection = -1;
        int nOldSelect_Convert = -1;
        int nOldSelect_XYGrid = -1;
        int nOldSelect_HFix = -1;
        /// <summary>
        /// Set for an empty name and for a cancelled overwrite. It stays false on write errors,
        /// which show their own warning, so buttonSave_Click adds no second message.
        /// </summary>
        bool Issavefailed = false;	//-- Indicates saving parameter file failed or not
		/// <summary>
		/// Becomes true only when the user answers Cancel at the overwrite prompt; buttonSave_Click
		/// then skips the saved message.
		/// </summary>
		bool Issavecanceled = false;	//--Indicates will overwrite the parameter file or not

		private System.Windows.Forms.ListView listHFix;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ColumnHeader columnInfo;
		private System.Windows.Forms.TextBox textInput;
		private System.Windows.Forms.ListView listProjection;
		private System.Windows.Forms.Label labelHModel;
		private System.Windows.Forms.ComboBox cBHCaluse;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox cBHeightFix;
        private System.Windows.Forms.TextBox textPInput;
        private System.Windows.Forms.TextBox textHInput;
        private ComboBox cBHFixFile;
        private Panel panel1;
        public Button buttonSave;
        private Panel panel2;
        private ComboBox cbTrueOrFlase;
        private TextBox tbDatumNames;
        private TabPage tabPage1;
        private Label label10;
        private Label label8;
        private RadioButton rbIsUseSimpleFormula;
        private RadioButton rbIsUseFullFormula;
        private RadioButton rbIsUseabFormula;
        private RadioButton rbIsUse1fFormula;
        private Panel panel3;
        private Panel panel4;
        private CheckBox cbIsHdpowerProcessingmode;
        private Label label15;
        private ctl7ParaEditor ctl7ParaEditor1;
        private TabPage tabPane2;
        private ComboBox cBXYGridFile2;
        private CheckBox cbIsenable2ndXYGrid;
        private CheckBox cbIsEncrypted;
        private Panel panel5;
        private RadioButton rbmorph;
        private RadioButton rbtranslation;
        private RadioButton rbexpand;
        private Label label12;
        private ctlParaPolyRegressionEditor ctlParaPolyRegressionEditor1;
        private ctlParaPolyFitEditor ctlParaPolyFitEditor1;
        private RadioButton rbunknow;
        private CheckBox cbIsenableLGrid;
        private CheckBox cbIsenableBGrid;
        private ComboBox cbLGridFile;
        private ComboBox cbBGridFile;
        private ComboBox comboBox1;
        public Button btAddPredefined;

        private bool doseInitDatumFile = true;

        /// <summary>
        /// 设计器变量.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the designer controls. Every selector is still empty until the host has set
		/// the three paths and called InitControl.
		/// </summary>
		public CoordSetCE()
		{
			// Windows 窗体设计器支持所必需的
			InitializeComponent();
		}


        #region Initialize UI
        /// <summary>
        /// Most steps clear a combo and then assign its SelectedIndex from the current datumPar,
        /// which raises the matching handler and builds the parameter rows, so the paths must be
        /// set before this call. Any exception stops the remaining steps and ends in one generic
        /// message box.
        /// </summary>
        public void InitControl()
        {
            try
            {
                // Ellipse.csv is expected directly in SysPath.
                szEllipseFile = System.IO.Path.Combine(SysPath, "Ellipse.csv");

                //-- Read Ellipse
                if (tempPar.pEllipser == null)
                {
                    // Read only once; later InitControl calls reuse the table already in tempPar
                    // even if Ellipse.csv has changed.
                    tempPar.pEllipser = DatumReader.ReadEllipses(szEllipseFile);
                }
                ShowEllipses();

                //-- Init Projection
                InitProjection();

                //-- Init Convert
                InitConvert();

                //-- Init Pane
                InitPane();

                // InitHFixCalus runs before InitHFix because choosing the HFix height model makes
                // cBHeightFix_SelectedIndexChanged assign cBHCaluse.SelectedIndex, which needs the
                // sub-model items to be present already.
                this.InitHFixCalus();
                //-- Init HFix
                InitHFix();

                // The datum drop-down is filled last, after all selectors exist.
                InitDatumFile("*.dam");
            }
            catch(Exception disposeException)
            {  string strdisposeErrorMessage=disposeException.Message; 
    	        System.Windows.Forms.MessageBox.Show("Sorry ,but failed to init CoordSetCE,contact to your software supplier !");
            }
        }
        /// <summary>
        /// Fills the datum drop-down with each matching file name minus its last four characters.
        /// For the pattern used here this strips ".dam", so "Local.dam" becomes "Local"; the cut
        /// assumes a dot plus a three-letter extension.
        /// </summary>
        private void InitDatumFile(string szExt)
        {
            try
            {
                // A folder that cannot be listed makes GetFiles throw, which is shown in a message
                // box. Clear runs only after GetFiles has succeeded, so the previous entries then
                // stay in the drop-down.
                DirectoryInfo folder = new DirectoryInfo(GeoPath);
                FileInfo[] files = folder.GetFiles(szExt);

                this.comboBox1.Items.Clear();
                foreach (FileInfo file in files)
                {
                    this.comboBox1.Items.Add(file.Name.Substring(0, file.Name.Length - 4));
                }           
            }
            catch(Exception e)
            {
                System.Windows.Forms.MessageBox.Show("InitDatumFile"+e.Message);
            }
        }
        /// <summary>
        /// Adds the same names to both ellipsoid combos, so combo index i always means
        /// pEllipser[i]. Assigning the two SelectedIndex values from datumPar raises the ellipsoid
        /// handlers when the index changes, and those fill the A and F boxes. An index past the end
        /// of the list throws ArgumentOutOfRangeException, which InitControl catches.
        /// </summary>
        private void ShowEllipses()
        {
            cBSEllipse.Items.Clear();
            cBDEllipse.Items.Clear();

            for (int i = 0; i < tempPar.pEllipser.Length; i++)
            {
                cBSEllipse.Items.Add(tempPar.pEllipser[i].Name);
                cBDEllipse.Items.Add(tempPar.pEllipser[i].Name);
            }

            cBSEllipse.SelectedIndex = datumPar.SouceEllips;
            cBDEllipse.SelectedIndex = datumPar.LocalEllips;
        }
        #endregion

        #region Log
        /// <summary>
        /// Loads GeoPath\&lt;name&gt;.dam into a new datumPar without touching the UI; callers
        /// follow it with ShowDatum. If reading throws, datumPar becomes a default instance and the
        /// result is false.
        /// </summary>
        public bool ReadDatum(string szDatumName)
		{
			// bState goes by ref into DatumReader.ReadDatumPar, so when the reader does not throw,
			// its own status decides the return value.
			bool bState=true;
			try
			{
				string	szDatumFile=System.IO.Path.Combine(GeoPath, szDatumName+".dam");
				datumPar=DatumReader.ReadDatumPar(szDatumFile,ref bState,GeoPath);
				// The name and the unsaved flag change only when the reader did not throw. On the
				// catch path DatumName keeps the previous name while datumPar becomes a default
				// object.
				DatumName=szDatumName;
				IsSaved=false;
			}
			catch
			{
				datumPar=new QUADATIADatumPar();
				bState=false;
			}
			
			return bState;
		}		

		/// <summary>
		/// Pushes the current datumPar into every control and returns false if a selector step
		/// throws. The floating editors are hidden and emptied first, because each selector handler
		/// raised below begins by committing an open editor. With them hidden,
		/// listProjection_EnterValue, ListXYGrid_EnterValue and ListHFix_EnterValue return at once,
		/// so text typed for the previous datum cannot be written into the new one.
		/// </summary>
		public bool ShowDatum()
		{
			textHInput.Visible=false;
			textPInput.Visible=false;
			textInput.Visible=false;
			cbTrueOrFlase.Visible=false;
			
			textHInput.Text="";
			textPInput.Text="";
			textInput.Text="";
			
			try
			{
				this.cBSEllipse.SelectedIndex = datumPar.SouceEllips;
				this.cBDEllipse.SelectedIndex = datumPar.LocalEllips;

				// Assigning an unchanged SelectedIndex raises no event. When the projection model
				// is the same, the handler is called directly so the rows are rebuilt from the
				// newly loaded PPs; otherwise the assignment itself raises it.
				if(this.cBProjection.SelectedIndex == datumPar.ProjModel)
				{
					
				EventArgs e = new EventArgs();
					this.cBProjection_SelectedIndexChanged(this,e);
				}
				else
				{
					this.cBProjection.SelectedIndex = datumPar.ProjModel;
				}
		
				
				// The convert and pane handlers run only when the index actually changes. The
				// ListUpdate calls that follow rebind the editors and rewrite the row values from
				// the new datumPar in either case.
				this.cBConvert.SelectedIndex = datumPar.ConvertModel;
				cBConvertListUpdate();	
			    

				this.cBPane.SelectedIndex = datumPar.PaneModel;
				cBPaneListUpdate();

				// 3 is the position of the grid entry in the list InitPane builds, after IDS_NONE,
				// IDS_Pane_Four and IDS_PANE_TGOPANE.
				if(cBPane.SelectedIndex==3)		//-- Using Grid Pane p
				{
					bool bFound=false;
					// Looks for the stored file name among the listed grid files using a
					// culture-sensitive CompareTo. A name no longer present in SysPath falls back
					// to index 0, the IDS_NONE entry. Changing the selection raises
					// cBXYGridFile_SelectedIndexChanged, which reloads the grid header into the
					// rows.
					foreach(string szFile in cBXYGridFile.Items)
					{
						if(szFile.CompareTo(datumPar.XYGridFile)==0)	
						{
							cBXYGridFile.SelectedItem=datumPar.XYGridFile;	
							bFound=true;
							break ;
						}
					}
					if(!bFound)
						this.cBXYGridFile.SelectedIndex=0;
				}
	
				// The height model is assigned and the handler is then called directly, so the
				// rows are rebuilt even when the index did not change. When it did change the
				// handler runs twice, which only rebuilds the same rows again since each run
				// clears listHFix first.
				this.cBHeightFix.SelectedIndex = datumPar.HeightModel;
				EventArgs e1 = new EventArgs();
				this.cBHeightFix_SelectedIndexChanged(this , e1);


				// cBHCaluse_SelectedIndexChanged does nothing unless the height model is HFix, so
				// this assignment only matters in that mode; cBHCaluseListUpdate then rewrites the
				// values by row position.
				this.cBHCaluse.SelectedIndex = datumPar.HFixModel;
				cBHCaluse.Refresh();

				this.cBHCaluseListUpdate();
                
                // The lock state follows the file's ReadOnly attribute: a read-only .dam disables
                // editing and saving, and a writable one re-enables them. If the file does not
                // exist, the lock state from the previous datum is kept.
                bool bReadOnly= false;
                string filename = System.IO.Path.Combine(GeoPath, DatumName + ".dam");
                FileInfo objInfo = new FileInfo(filename);

                if (File.Exists(filename))
                {
                    if ((objInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        bReadOnly = true;
                    }
                    else
                    {
                        bReadOnly = false;
                        SetAllParsReadOnly(bReadOnly);
                    }

                    if (bReadOnly)
                        SetAllParsReadOnly(bReadOnly);
                }
			}
			catch(System.Exception e)
			{
			System.Windows.Forms.MessageBox.Show( "ShowDatum:" + e.StackTrace );
				return false;
			}
			
			// The name box is set only after all selector steps succeeded.
			tbDatumNames.Text=DatumName;

            #region 为参数文件中专家设置赋值
            // Each stored flag maps 0 to the first option and any other value to the second.
            // Checking one radio button clears its partner in the same panel.
            if (datumPar.helmertformula == 0)
            {
                rbIsUseSimpleFormula.Checked = true;
            }
            else
            {
                rbIsUseFullFormula.Checked = true;
            }

            if (datumPar.e2formula == 0)
            {
                rbIsUse1fFormula.Checked = true;
            }
            else
            {
                rbIsUseabFormula.Checked = true;
            }

            if (datumPar.processingmode == 0)
            {
                cbIsHdpowerProcessingmode.Checked = false;
            }
            else
            {
                cbIsHdpowerProcessingmode.Checked = true;
            }


            if (datumPar.IsEncrypted == 0)
            {
                cbIsEncrypted.Checked = false;
            }
            else
            {
                cbIsEncrypted.Checked = true;
            }
            #endregion

            #region 赋值二级XY格网，B格网，L格网
            // Any non-zero enable flag ticks its box; EnterValue later writes the boxes back as
            // exactly 1 or 0.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                cbIsenable2ndXYGrid.Checked = true;
            }
            else
            {
                cbIsenable2ndXYGrid.Checked = false;
            }

            if (datumPar.IsEnableBGrid != 0)
            {
                cbIsenableBGrid.Checked = true;
            }
            else
            {
                cbIsenableBGrid.Checked = false;
            }

            if (datumPar.IsEnableLGrid != 0)
            {
                cbIsenableLGrid.Checked = true;
            }
            else
            {
                cbIsenableLGrid.Checked = false;
            }

            /***新增加的二级格网参数赋值***/
            string tempgridname;
            // A stored secondary-grid name is matched against the listed *.grd files and falls
            // back to index 0 (IDS_NONE) when absent. An empty name leaves the combo's selection
            // as it was. A changed selection raises the combo's handler, which copies the selected
            // text back into datumPar.
            if (datumPar.XYGridFile2 != "")
            {
                bool bFound2 = false;
                foreach (string tempname in cBXYGridFile2.Items)
                {
                    tempgridname = (string)tempname;
                    if (tempgridname.CompareTo(datumPar.XYGridFile2) == 0)
                    {
                        cBXYGridFile2.SelectedItem = datumPar.XYGridFile2;
                        bFound2 = true;
                        break;
                    }
                }
                if (!bFound2)
                    this.cBXYGridFile2.SelectedIndex = 0;
            }

            if (datumPar.BGridFile != "")
            {
                bool bFoundb = false;
                foreach (string tempname in cbBGridFile.Items)
                {
                    tempgridname = (string)tempname;
                    if (tempgridname.CompareTo(datumPar.BGridFile) == 0)
                    {
                        cbBGridFile.SelectedItem = datumPar.BGridFile;
                        bFoundb = true;
                        break;
                    }
                }
                if (!bFoundb)
                    this.cbBGridFile.SelectedIndex = 0;
            }

            if (datumPar.LGridFile != "")
            {
                bool bFoundl = false;
                foreach (string tempname in cbLGridFile.Items)
                {
                    tempgridname = (string)tempname;
                    if (tempgridname.CompareTo(datumPar.LGridFile) == 0)
                    {
                        cbLGridFile.SelectedItem = datumPar.LGridFile;
                        bFoundl = true;
                        break;
                    }
                }
                if (!bFoundl)
                    this.cbLGridFile.SelectedIndex = 0;
            }
            #endregion

            #region 配置专家设置中的漂移改正法

            // Checking a radio raises the CheckedChanged handlers, which read all four radios and
            // write the same method back to datumPar.expandmethod. A value matching none of the
            // four leaves the radios unchanged.
            if (datumPar.expandmethod == ExpandMethod.expand)
            {
                rbexpand.Checked = true;
            }
            else if (datumPar.expandmethod == ExpandMethod.translation)
            {
                rbtranslation.Checked = true;
            }
            else if (datumPar.expandmethod == ExpandMethod.morph)
            {
                rbmorph.Checked = true;
            }
            else if (datumPar.expandmethod == ExpandMethod.unknow)
            {
                rbunknow.Checked = true;
            }
            #endregion
            
            return true;

		}
	
        /// <summary>
        /// Reads GeoPath\&lt;name&gt;.dam by handing DataTextOut an open reader, a null writer and
        /// false, the mirror of the save calls. Unlike ReadDatum it keeps the same datumPar object
        /// instead of replacing it. Only an empty name is rejected up front. Any exception, such as
        /// for a file that does not exist, returns false without touching DatumName.
        /// </summary>
        public bool LoadDatumFile(string szDatumName)
		{
            if (!IsDatumNameLegal(szDatumName)) return false;
            string filename =System.IO.Path.Combine(GeoPath, szDatumName + ".dam");
		    try 
		    {
                StreamReader dat = new StreamReader(filename);
                StreamWriter dat2 = null;
                datumPar.DataTextOut(dat2, dat, false);
                dat.Close();
                DatumName = szDatumName;
                IsSaved = false;
                // ShowDatum's own result is not checked; true is returned once the read has
                // succeeded.
                this.ShowDatum();
				return true;
		    } 
		    catch (Exception) 
		    {
				return false;
		    }
		}

        /// <summary>
        /// Returns ReadDatum's result after showing the datum, and ignores ShowDatum's result. On a
        /// failed read ReadDatum has already put a default object in datumPar, but the controls
        /// still show the previous datum because ShowDatum is skipped.
        /// </summary>
        public bool LoadDatum(string szDatumName)
        {
            try
            {
                if (szDatumName == "") return false;

                bool bdat = false;
                if (this.ReadDatum(szDatumName))
                {
                    this.ShowDatum();
                    bdat = true;
                }
                if (!bdat)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }

        }		

        #endregion


        #region Save Datum
        /// <summary>
        /// Collects the UI into datumPar, checks the name, asks before overwriting, writes
        /// GeoPath\&lt;name&gt;.dam and copies it to ProjPath. It returns true both on success and
        /// when the user cancels the overwrite prompt. Callers tell the two apart through
        /// Issavecanceled.
        /// </summary>
        public bool SaveDatumFromUI()
        {
           Issavefailed = false;
			try
			{
                //-- 1.Get data from UI
                this.EnterValue();
				// Only an empty name is rejected here; buttonSave_Click screens characters that
				// file names cannot contain before calling this.
				if(!IsDatumNameLegal(tbDatumNames.Text))
				{
					MessageBox.Show(Resource.IDS_SELECT_COUNTRY,"Datum");
					Issavefailed = true;	
					return false;
				}

				//-- 2.Check data FileName
				string szDatumNametemp = tbDatumNames.Text;
				string szDatumFile = System.IO.Path.Combine(GeoPath, szDatumNametemp + ".dam");
				bool bLoad = false;
				// The overwrite prompt appears only when the file exists and the name box is
				// editable, and its default button is Cancel.
				if(System.IO.File.Exists(szDatumFile) && !this.IsReadOnlyDatumName)
				{
					string prompt = tbDatumNames.Text + Resource.IDS_FILE_EXIST;
					Issavecanceled = false;
					if(MessageBox.Show(prompt,Resource.stroverwrite, MessageBoxButtons.OKCancel, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Cancel)
					{
						Issavefailed = true;
						Issavecanceled = true;
						// Returning true with Issavecanceled set makes buttonSave_Click show
						// neither the saved nor the failure message.
						return true;
					}
				}
				//-- 3.Write 
				
				try
				{
					// StreamWriter creates or truncates the file. DataTextOut, given a writer, a
					// null reader and true, then writes datumPar into it.
					StreamWriter dat = new StreamWriter(szDatumFile);
					StreamReader dat2=null;
					datumPar.DataTextOut(dat,dat2,true);
					dat.Close();
				}
				catch(Exception)
				{
					// A write error shows its own warning and returns false with Issavefailed
					// still false, so buttonSave_Click adds no second message.
					MessageBox.Show(Resource.IDS_SAVE_FAIL,"Dataum",MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return false;
				}
					//-- 4.update UI
				DatumName = tbDatumNames.Text;

				// The copy is skipped when ProjPath is the same string as GeoPath, since File.Copy
				// onto its own source throws. A failed copy is reported, but the save still counts
				// as successful.
				if(System.IO.Directory.Exists(ProjPath) && ProjPath != GeoPath)
				{
					try
					{
						System.IO.File.Copy(szDatumFile,System.IO.Path.Combine(ProjPath, DatumName + ".dam"),true);
					}
					catch(Exception e)
					{
                    System.Windows.Forms.MessageBox.Show("File.Copy" + e.Message);
					}				
				}
				IsSaved = true;
                return true;
			}
			catch(Exception e)
			{
                System.Windows.Forms.MessageBox.Show("SaveDatumFromUI" + e.Message);
				return false;
			}
       }
        /// <summary>
        /// Writes datumPar as it stands to the file named in the name box. It does not call
        /// EnterValue, so typed values not yet committed are left out, and it does not prompt
        /// before overwriting. Errors from the ProjPath copy are ignored without a message.
        /// </summary>
        public bool SaveDatumWithoutCheck()
        {
            try
            {
                if (!IsDatumNameLegal(tbDatumNames.Text))
                {
                    MessageBox.Show(Resource.IDS_SELECT_COUNTRY, "Datum");
                    return false;
                }

                string szDatumNametemp = tbDatumNames.Text;
                string szDatumFile = System.IO.Path.Combine(GeoPath, szDatumNametemp + ".dam");

                //-- 3.Write 
                try
                {
                    StreamWriter dat = new StreamWriter(szDatumFile);
                    StreamReader dat2 = null;
                    datumPar.DataTextOut(dat, dat2, true);
                    dat.Close();
                }
                catch (Exception)
                {
                    MessageBox.Show(Resource.IDS_SAVE_FAIL, "Dataum", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return false;
                }
                //-- 4.update UI
                DatumName = tbDatumNames.Text;
                if (System.IO.Directory.Exists(ProjPath))
                {
                    try
                    {                        System.IO.File.Copy(szDatumFile, System.IO.Path.Combine(ProjPath, DatumName + ".dam"), true);
                    }
                    catch (Exception e)
                    {
                    }
                }
                IsSaved = true;
                return true;
			}
			catch
			{
				return false;
			}
        }
		/// <summary>
		/// Rewrites GeoPath\&lt;DatumName&gt;.dam from datumPar without reading the UI, checking
		/// the name or prompting, then copies it to ProjPath when that folder exists. IsSaved is
		/// left unchanged.
		/// </summary>
		public bool SaveDatum()
		{
			try
			{
				string szDatumFile = System.IO.Path.Combine(GeoPath, DatumName + ".dam");
				//-- 3.Write 
				try
				{
					StreamWriter dat = new StreamWriter(szDatumFile);
					StreamReader dat2=null;
					datumPar.DataTextOut(dat,dat2,true);
					dat.Close();
				}
				catch(Exception)
				{
					MessageBox.Show(Resource.IDS_SAVE_FAIL,"Dataum",MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return false;
				}
						
				if(System.IO.Directory.Exists(ProjPath))
				{
					try
					{
						System.IO.File.Copy(szDatumFile,System.IO.Path.Combine(ProjPath, DatumName + ".dam"),true);
					}
					catch(Exception e)
					{
						System.Windows.Forms.MessageBox.Show("SaveDatum File.Copy" + e.Message);
					}				
				}

				return true;
			}
			catch(Exception e)
			{
                System.Windows.Forms.MessageBox.Show("SaveDatum File.Copy" + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Only the empty string is rejected; whitespace-only names pass this check.
		/// </summary>
		public bool IsDatumNameLegal(string strName)
		{
			if(strName=="")
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes datumPar under the given name after EnterValue has collected the UI. Unlike
		/// SaveDatumFromUI it always prompts when the file exists and returns false on Cancel.
		/// EnterValue first sets DatumName from the name box, and the later assignment replaces it
		/// with the save-as name. The name box itself is not changed, copy errors are ignored and
		/// IsSaved keeps its value.
		/// </summary>
		public bool SaveDatumAs(string szFullDatumName)
		{
			try
			{
				//-- 1.Get data from UI
				this.EnterValue();
				if	(!IsDatumNameLegal(szFullDatumName))
				{
					MessageBox.Show(Resource.IDS_SELECT_COUNTRY, "Datum");
					return false;
				}
				//-- 2.Check data FileName
				string szDatumFile = System.IO.Path.Combine(GeoPath, szFullDatumName + ".dam");
				if(System.IO.File.Exists(szDatumFile))
				{
					string prompt = szFullDatumName + Resource.IDS_FILE_EXIST;
					if(MessageBox.Show(prompt, "Datum", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
						return false;
				}
				//-- 3.Write 
				try
				{
					StreamWriter dat = new StreamWriter(szDatumFile);
					StreamReader dat2=null;
					datumPar.DataTextOut(dat,dat2,true);
					dat.Close();
				}
				catch(Exception)
				{
					MessageBox.Show(Resource.IDS_SAVE_FAIL,"Dataum",MessageBoxButtons.OK, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
					return false;
				}

				//-- 4.update UI
				DatumName = szFullDatumName;
				
				if(System.IO.Directory.Exists(ProjPath))
				{
					try
					{
						System.IO.File.Copy(szDatumFile,System.IO.Path.Combine(ProjPath, DatumName + ".dam"),true);
					}
					catch(Exception)
					{ }
				}

				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion Save Datum

		#region Process CtrBox

		/// <summary>
		/// Raised whenever the selected source ellipsoid changes, including through the assignments
		/// in ShowEllipses and ShowDatum. It stores the index and shows that entry's A and F from
		/// the shared table.
		/// </summary>
		private void cBSEllipse_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//--Save to datumPara
			datumPar.SouceEllips = cBSEllipse.SelectedIndex;
						
			//-- Show Ellipses
			textSA.Text = tempPar.pEllipser[cBSEllipse.SelectedIndex].A.ToString();
			textSF.Text = tempPar.pEllipser[cBSEllipse.SelectedIndex].F.ToString();
			IsSaved=false;
		}

		/// <summary>
		/// Same as the source handler, for the local ellipsoid stored in LocalEllips.
		/// </summary>
		private void cBDEllipse_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//--Save to datumPara
			datumPar.LocalEllips = cBDEllipse.SelectedIndex;
			//-- Show Ellipses
			textDA.Text		= tempPar.pEllipser[cBDEllipse.SelectedIndex].A.ToString();
			textDF.Text		= tempPar.pEllipser[cBDEllipse.SelectedIndex].F.ToString();
			IsSaved = false;
		}

		/// <summary>
		/// Rebuilds the projection rows for the selected model. An open editor is committed first,
		/// while the old rows and their labels still exist, because the rows are cleared next. All
		/// candidate rows are created from PPs, only the subset the model uses is added, and every
		/// model then gets the ADD, NORTH and EATH flag rows. For UTM that gives LO, NF, EF, BC and
		/// KO plus the three flags, eight rows in all.
		/// </summary>
		private void cBProjection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			listProjection_EnterValue();
			textInput.Visible=false;
			cbTrueOrFlase.Visible=false;
			listProjection.Items.Clear();
			ListViewItem itmLO = new ListViewItem(Resource.IDS_PROJPAR_LO);
			itmLO.SubItems.Add(datumPar.PPs.szLo);
			ListViewItem itmBC = new ListViewItem(Resource.IDS_PROJPAR_BC);
			itmBC.SubItems.Add(datumPar.PPs.szBc);
			ListViewItem itmNF = new ListViewItem(Resource.IDS_PROJPAR_NF);
			itmNF.SubItems.Add(datumPar.PPs.NF.ToString());
			ListViewItem itmEF = new ListViewItem(Resource.IDS_PROJPAR_EF);
			itmEF.SubItems.Add(datumPar.PPs.EF.ToString());
			ListViewItem itmKO = new ListViewItem(Resource.IDS_PROJPAR_KO);
			itmKO.SubItems.Add(datumPar.PPs.Ko.ToString());
			ListViewItem itmPH = new ListViewItem(Resource.IDS_PROJPAR_PH);
			itmPH.SubItems.Add(datumPar.PPs.PH.ToString());
			ListViewItem itmBO = new ListViewItem(Resource.IDS_PROJPAR_BO);
			itmBO.SubItems.Add(datumPar.PPs.szBo);
			ListViewItem itmB1 = new ListViewItem(Resource.IDS_PROJPAR_B1);
			itmB1.SubItems.Add(datumPar.PPs.szB1);
			ListViewItem itmB2 = new ListViewItem(Resource.IDS_PROJPAR_B2);
			itmB2.SubItems.Add(datumPar.PPs.szB2);
		    // The two oblique rows show szB1 and szB2, the same fields as the B1 and B2 rows, and
		    // the commit code writes them back to those fields too.
		    ListViewItem itmOB1 = new ListViewItem(Resource.IDS_PROJPAR_B1_Oblique);
	 		itmOB1.SubItems.Add(datumPar.PPs.szB1);
			ListViewItem itmOB2 = new ListViewItem(Resource.IDS_PROJPAR_B2_Oblique);
			itmOB2.SubItems.Add(datumPar.PPs.szB2);
			ListViewItem itmBAdd = new ListViewItem(Resource.IDS_PROJPAR_ADD);
			itmBAdd.SubItems.Add(datumPar.PPs.bAdd.ToString());
			ListViewItem itmNorth = new ListViewItem(Resource.IDS_PROJPAR_NORTH);
			itmNorth.SubItems.Add(datumPar.PPs.North.ToString());
			ListViewItem itmEath = new ListViewItem(Resource.IDS_PROJPAR_EATH);
			itmEath.SubItems.Add(datumPar.PPs.Eath.ToString());
			
			
			// The cases compare combo positions with ProjectionEnum values, so the item order in
			// InitProjection has to follow that enum. An index with no case, such as -1, gets only
			// the three flag rows.
			switch(cBProjection.SelectedIndex)
			{
				case (int)Coord.ProjectionEnum.Guas3:
					listProjection.Items.Add(itmLO);
					listProjection.Items.Add(itmNF);
					listProjection.Items.Add(itmEF);
					listProjection.Items.Add(itmPH);
					listProjection.Items.Add(itmBC);
					listProjection.Items.Add(itmKO);
					break;
				case (int)Coord.ProjectionEnum.Guass6:
					listProjection.Items.Add(itmLO);
					listProjection.Items.Add(itmNF);
					listProjection.Items.Add(itmEF);
					listProjection.Items.Add(itmPH);
					listProjection.Items.Add(itmBC);
					listProjection.Items.Add(itmKO);
					break;
				case (int)Coord.ProjectionEnum.Guass_Userdefine:
					listProjection.Items.Add(itmLO);
					listProjection.Items.Add(itmNF);
					listProjection.Items.Add(itmEF);
					listProjection.Items.Add(itmPH);
					listProjection.Items.Add(itmBC);
					listProjection.Items.Add(itmKO);
					break;
				case (int)Coord.ProjectionEnum.Mecator:
					listProjection.Items.Add(itmLO);
					listProjection.Items.Add(itmNF);
					listProjection.Items.Add(itmEF);
					listProjection.Items.Add(itmPH);
					listProjection.Items.Add(itmBO);
					listProjection.Items.Add(itmBC);
					listProjection.Items.Add(itmKO);
					break;
				case (int)Coord.ProjectionEnum.UTM:
					listProjection.Items.Add(itmLO);
					listProjection.Items.Add(itmNF);
					listProjection.Items.Add(itmEF);
					listProjection.Items.Add(itmBC);
					listProjection.Items.Add(itmKO);
					break;
				case (int)Coord.ProjectionEnum.TM_South:
					listProjection.Items.Add(itmLO);
					listProjection.Items.Add(itmNF);
					listProjection.Items.Add(itmEF);
					listProjection.Items.Add(itmBC);
					listProjection.Items.Add(itmKO);
					break;
				case (int)Coord.ProjectionEnum.Lambert_1CCP:
					listProjection.Items.Add(itmLO);
					listProjection.Items.Add(itmNF);
					listProjection.Items.Add(itmEF);
					listProjection.Items.Add(itmBO);
					listProjection.Items.Add(itmKO);
					break;
				case	(int)Coord.ProjectionEnum.Lambert_2CCP:
					listProjection.Items.Add(itmLO);
					listProjection.Items.Add(itmNF);
					listProjection.Items.Add(itmEF);
					listProjection.Items.Add(itmBO);
					listProjection.Items.Add(itmB1);
					listProjection.Items.Add(itmB2);
					listProjection.Items.Add(itmKO);
					break;
				case (int)Coord.ProjectionEnum.Oblique_Stereo:
				case	(int)Coord.ProjectionEnum.Double_Stereographic:
				case	(int)Coord.ProjectionEnum.Web_Mecator:
					listProjection.Items.Add(itmLO);
					listProjection.Items.Add(itmNF);
					listProjection.Items.Add(itmEF);
					listProjection.Items.Add(itmBO);
					listProjection.Items.Add(itmKO);
					break;
				case	(int)Coord.ProjectionEnum.Mecator_Oblique:
				case	(int)Coord.ProjectionEnum.Mecator_Hotine_Oblique:
					listProjection.Items.Add(itmLO);
					listProjection.Items.Add(itmNF);
					listProjection.Items.Add(itmEF);
					listProjection.Items.Add(itmBO);
					listProjection.Items.Add(itmKO);
					listProjection.Items.Add(itmOB1);
					listProjection.Items.Add(itmOB2);
					break;
				case (int)Coord.ProjectionEnum.CassiniSoldner:
					listProjection.Items.Add(itmLO);
					listProjection.Items.Add(itmBO);
                    listProjection.Items.Add(itmNF);
					listProjection.Items.Add(itmEF);
				break;
			}

			// The three flag rows come last for every model, and they are edited with
			// cbTrueOrFlase rather than textInput.
			listProjection.Items.Add(itmBAdd);
			listProjection.Items.Add(itmNorth);
			listProjection.Items.Add(itmEath);
            
			listProjection.Refresh();
			// ProjModel is stored only after the rows are built.
			datumPar.ProjModel = cBProjection.SelectedIndex;
			IsSaved = false;
		}
		
		/// <summary>
		/// Both editors save their current UI into the objects they are bound to before being
		/// hidden, so switching models keeps typed values. Bursa, Onetouch and Modensky share the
		/// seven-parameter editor with false passed to Show2UI; Modenskyten uses it with true;
		/// polynomial regression uses the second editor; None leaves both hidden. The editors are
		/// bound to datumPar's own SPs and PolyRegression objects.
		/// </summary>
		private void cBConvert_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            ctl7ParaEditor1.SaveFromUI();
            ctlParaPolyRegressionEditor1.SaveFromUI();
			ctl7ParaEditor1.Visible = false;	
            ctlParaPolyRegressionEditor1.Visible = false;
			
		    switch(cBConvert.SelectedIndex)
			{
				case	(int)Coord.ConvertEnum.None:
						break;
				case	(int)Coord.ConvertEnum.Bursa:
				case	(int)Coord.ConvertEnum.Onetouch:
				case	(int)Coord.ConvertEnum.Modensky:
					    ctl7ParaEditor1.Visible = true;
                        ctl7ParaEditor1.SPs = datumPar.SPs;
					    ctl7ParaEditor1.Show2UI(false);
					    break;
				case	(int)Coord.ConvertEnum.Modenskyten:
                        ctl7ParaEditor1.Visible = true;
                        ctl7ParaEditor1.SPs = datumPar.SPs;
				        ctl7ParaEditor1.Show2UI(true);
					    break;
				case	(int)Coord.ConvertEnum.PolynomialRegression:
					    ctlParaPolyRegressionEditor1.Visible = true;
					    ctlParaPolyRegressionEditor1.PolyRegression = datumPar.PolyRegression;
					    ctlParaPolyRegressionEditor1.Show2UI();
					    break;
			}
			
			datumPar.ConvertModel = cBConvert.SelectedIndex;
			IsSaved=false;
		}
        
		/// <summary>
		/// Rebuilds the pane rows for the selected model after committing any open edit. Four gives
		/// DX, DY, T and K; TGO and FreeSurvey give DX, DY, T, K, X0 and Y0; Grid gives nine header
		/// rows and shows the grid-file combo. PolynomialFitting shows its own editor bound to
		/// datumPar.PolyFit instead of the list. cBPaneListUpdate and ShowXYGridHead later write
		/// into these rows by position, so these orders must stay as built here.
		/// </summary>
		private void cBPane_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListXYGrid_EnterValue();
			listXYGrid.Visible=false;
            ctlParaPolyFitEditor1.Visible = false;
			labelPane.Visible=false;
			cBXYGridFile.Visible=false;
			// The rows are cleared only after ListXYGrid_EnterValue has read the old labels to
			// decide which field to commit.
			listXYGrid.Items.Clear();
			textPInput.Visible = false;

		    textPInput.Text="";
			ListViewItem itmDx,itmDy,itmT,itmK,itmX0,itmY0,itmXY2,itmXYKwnb;

			switch(cBPane.SelectedIndex)
			{
				case	(int)Coord.PaneEnum.None:
						break;
				case	(int)Coord.PaneEnum.Four:
						itmDx = new ListViewItem(Resource.IDS_PANEPAR_DX);
						itmDx.SubItems.Add(datumPar.FPs.DX.ToString());
						itmDy = new ListViewItem(Resource.IDS_PANEPAR_DY);
						itmDy.SubItems.Add(datumPar.FPs.DY.ToString());
						itmK = new ListViewItem(Resource.IDS_PANEPAR_K);
						itmK.SubItems.Add(datumPar.FPs.K.ToString());
						itmT = new ListViewItem(Resource.IDS_PANEPAR_T);
						itmT.SubItems.Add(datumPar.FPs.szT);
						
						listXYGrid.Items.Add(itmDx);
						listXYGrid.Items.Add(itmDy);
						listXYGrid.Items.Add(itmT);
						listXYGrid.Items.Add(itmK);						
						listXYGrid.Visible=true;
						break;
				case	(int)Coord.PaneEnum.TGO:
						itmDx = new ListViewItem(Resource.IDS_PANE_TGOPANE_DX);
						itmDx.SubItems.Add(datumPar.TFPs.DX.ToString());
						itmDy = new ListViewItem(Resource.IDS_PANE_TGOPANE_DY);
						itmDy.SubItems.Add(datumPar.TFPs.DY.ToString());
						itmK = new ListViewItem(Resource.IDS_PANE_TGOPANE_K);
						itmK.SubItems.Add(datumPar.TFPs.K.ToString());
						itmT = new ListViewItem(Resource.IDS_PANE_TGOPANE_T);
						itmT.SubItems.Add(datumPar.TFPs.szT);
						itmX0 = new ListViewItem(Resource.IDS_PANE_TGOPANE_X0);
						itmX0.SubItems.Add(datumPar.TFPs.X0.ToString());
						itmY0 = new ListViewItem(Resource.IDS_PANE_TGOPANE_Y0);
						itmY0.SubItems.Add(datumPar.TFPs.Y0.ToString());
						
						listXYGrid.Items.Add(itmDx);
						listXYGrid.Items.Add(itmDy);
						listXYGrid.Items.Add(itmT);
						listXYGrid.Items.Add(itmK);
						listXYGrid.Items.Add(itmX0);
						listXYGrid.Items.Add(itmY0);
						listXYGrid.Visible=true;
						break;
				
                case (int)Coord.PaneEnum.Grid:
						itmDx = new ListViewItem(Resource.IDS_PANEGRID_NAME);
						itmDx.SubItems.Add(datumPar.pHFixGrid.Name);
						itmDy = new ListViewItem(Resource.IDS_PANEGRID_GLAMN);
						itmDy.SubItems.Add(datumPar.pHFixGrid.GLAMN.ToString());
						itmT = new ListViewItem(Resource.IDS_PANEGRID_GLAMX);
						itmT.SubItems.Add(datumPar.pHFixGrid.GLAMX.ToString());
						itmK = new ListViewItem(Resource.IDS_PANEGRID_GLOMN);
						itmK.SubItems.Add(datumPar.pHFixGrid.GLOMN.ToString());
                        itmX0 = new ListViewItem(Resource.IDS_PANEGRID_GLOMX);
                        itmX0.SubItems.Add(datumPar.pHFixGrid.GLOMX.ToString());
						itmXY2 = new ListViewItem(Resource.IDS_PANEGRID_NLA);
						itmXY2.SubItems.Add(datumPar.pHFixGrid.NLA.ToString());
						itmXYKwnb = new ListViewItem(Resource.IDS_PANEGRID_NLO);
						itmXYKwnb.SubItems.Add(datumPar.pHFixGrid.NLO.ToString());
						//added 2011-06-09
						ListViewItem itmDLAP=new ListViewItem(Resource.IDS_PANEGRID_DLA);
						itmDLAP.SubItems.Add(datumPar.pHFixGrid.DLA.ToString());
						//added 2011-06-09
						ListViewItem itmDLOP=new ListViewItem(Resource.IDS_PANEGRID_DLO);
						itmDLOP.SubItems.Add(datumPar.pHFixGrid.DLO.ToString());

						// Rows go in the order name, four bounds, DLA, DLO, NLA, NLO, the
						// positions 0–8 that ShowXYGridHead writes.
						listXYGrid.Items.Add(itmDx);
						listXYGrid.Items.Add(itmDy);
						listXYGrid.Items.Add(itmT);
						listXYGrid.Items.Add(itmK);
						listXYGrid.Items.Add(itmX0);
						listXYGrid.Items.Add(itmDLAP);
						listXYGrid.Items.Add(itmDLOP);	
						listXYGrid.Items.Add(itmXY2);
						listXYGrid.Items.Add(itmXYKwnb);
		
						// On the first InitControl run the file list is still empty here, so
						// nothing is selected. Otherwise selecting the first entry raises
						// cBXYGridFile_SelectedIndexChanged when the index changes, which stores
						// that entry as XYGridFile and reloads the header into these rows.
						if(cBXYGridFile.Items.Count>0)
							cBXYGridFile.SelectedIndex = 0;
						listXYGrid.Visible=true;
						labelPane.Visible = true;
						cBXYGridFile.Visible=true;
						break;
				case (int)Coord.PaneEnum.FreeSurvey:
						itmDx = new ListViewItem(Resource.IDS_PANE_TGOPANE_DX);
						itmDx.SubItems.Add(datumPar.FFPs.DX.ToString());
						itmDy = new ListViewItem(Resource.IDS_PANE_TGOPANE_DY);
						itmDy.SubItems.Add(datumPar.FFPs.DY.ToString());
						itmK = new ListViewItem(Resource.IDS_PANE_TGOPANE_K);
						itmK.SubItems.Add(datumPar.FFPs.K.ToString());
						itmT = new ListViewItem(Resource.IDS_PANE_TGOPANE_T);
						itmT.SubItems.Add(datumPar.FFPs.szT);
						itmX0 = new ListViewItem(Resource.IDS_PANE_TGOPANE_X0);
						itmX0.SubItems.Add(datumPar.FFPs.X0.ToString());
						itmY0 = new ListViewItem(Resource.IDS_PANE_TGOPANE_Y0);
						itmY0.SubItems.Add(datumPar.FFPs.Y0.ToString());
						
						listXYGrid.Items.Add(itmDx);
						listXYGrid.Items.Add(itmDy);
						listXYGrid.Items.Add(itmT);
						listXYGrid.Items.Add(itmK);
						listXYGrid.Items.Add(itmX0);
						listXYGrid.Items.Add(itmY0);
						listXYGrid.Visible=true;
						break; 	
				case	(int)Coord.PaneEnum.PolynomialFitting:
                    ctlParaPolyFitEditor1.PolyFit = datumPar.PolyFit;
                    ctlParaPolyFitEditor1.Show2UI();
					ctlParaPolyFitEditor1.Visible = true;
					break;
			}	
			
			listXYGrid.Refresh();
			datumPar.PaneModel = cBPane.SelectedIndex;
			IsSaved=false;
		}
	
		/// <summary>
		/// Rebuilds the height rows after committing any open height edit. None hides the sub-model
		/// and file selectors, HFix hands the rows to cBHCaluse_SelectedIndexChanged, and TGO and
		/// FreeSurvey add five rows each. Grid adds nine header rows in the order ShowHGridHead
		/// writes and then selects the height grid file.
		/// </summary>
		private void cBHeightFix_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListHFix_EnterValue();
			// Cleared only after ListHFix_EnterValue has used the old row labels.
			listHFix.Items.Clear();
			textHInput.Visible = false;

			textHInput.Text = "";
            
			ListViewItem itmA,itmB,itmC,itmD,itmE,itmF,itmX0,itmY0,itmXY2,itmXYKwnb;
			switch(cBHeightFix.SelectedIndex)
			{
				case	(int)Coord.HighEnum.None:
						labelHModel.Visible = false;
						cBHCaluse.Visible = false;
				        cBHFixFile.Visible=false;
						break;
				case	(int)Coord.HighEnum.HFix:
						labelHModel.Visible = true;
						cBHCaluse.Visible = true;
						cBHCaluse.SelectedIndex = datumPar.HFixModel;
						// Called directly because assigning an unchanged index raises no event;
						// the sub-model handler then clears and rebuilds the rows.
						cBHCaluse_SelectedIndexChanged(this ,e);
				        cBHFixFile.Visible=false;
						break;
				case	(int)Coord.HighEnum.TGO:
						itmA = new ListViewItem(Resource.IDS_HFIX_TGO_H0);
						itmA.SubItems.Add(datumPar.THPs.H0.ToString());
						itmB = new ListViewItem(Resource.IDS_HFIX_TGO_Kb);
						itmB.SubItems.Add(datumPar.THPs.Kb.ToString());
						itmC = new ListViewItem(Resource.IDS_HFIX_TGO_Kl);
						itmC.SubItems.Add(datumPar.THPs.Kl.ToString());
						itmD = new ListViewItem(Resource.IDS_HFIX_TGO_N0);
						itmD.SubItems.Add(datumPar.THPs.N0.ToString());
						itmE = new ListViewItem(Resource.IDS_HFIX_TGO_E0);
						itmE.SubItems.Add(datumPar.THPs.E0.ToString());
						
						labelHModel.Visible = false;
						cBHCaluse.Visible = false;
				        cBHFixFile.Visible=false;
						
						listHFix.Items.Add(itmA);
						listHFix.Items.Add(itmB);
						listHFix.Items.Add(itmC);
						listHFix.Items.Add(itmD);
						listHFix.Items.Add(itmE);
						break;
				case (int)Coord.HighEnum.Grid:
						itmA = new ListViewItem(Resource.IDS_HGRID_NAME);
						itmA.SubItems.Add(datumPar.pHFixGrid.Name);
						itmB = new ListViewItem(Resource.IDS_HGRID_GLAMN);
						itmB.SubItems.Add(datumPar.pHFixGrid.szGLAMN);
						itmC = new ListViewItem(Resource.IDS_HGRID_GLAMX);
						itmC.SubItems.Add(datumPar.pHFixGrid.szGLAMX);
						itmD = new ListViewItem(Resource.IDS_HGRID_GLOMN);
						itmD.SubItems.Add(datumPar.pHFixGrid.szGLOMN);
						itmE = new ListViewItem(Resource.IDS_HGRID_GLOMX);
						itmE.SubItems.Add(datumPar.pHFixGrid.szGLOMX);
						itmF = new ListViewItem(Resource.IDS_HGRID_NLA);
						itmF.SubItems.Add(datumPar.pHFixGrid.NLA.ToString());
						itmX0 = new ListViewItem(Resource.IDS_HGRID_NLO);
						itmX0.SubItems.Add(datumPar.pHFixGrid.NLO.ToString());
						//added 2011-06-09
						itmXY2=new ListViewItem(Resource.IDS_HGRID_DLA);
						itmXY2.SubItems.Add(datumPar.pHFixGrid.szDLA);
						//added 2011-06-09
						itmXYKwnb=new ListViewItem(Resource.IDS_HGRID_DLO);
						itmXYKwnb.SubItems.Add(datumPar.pHFixGrid.szDLO);

						
						labelHModel.Visible = true;
						cBHCaluse.Visible = false;
				        cBHFixFile.Visible=true;

						listHFix.Items.Add(itmA);
						listHFix.Items.Add(itmB);
						listHFix.Items.Add(itmC);
						listHFix.Items.Add(itmD);
						listHFix.Items.Add(itmE);
						//added 2011-16-09
						listHFix.Items.Add(itmXY2);
						listHFix.Items.Add(itmXYKwnb);
						listHFix.Items.Add(itmF);
						listHFix.Items.Add(itmX0);
						// A stored file name is put into the combo text and the file handler is
						// called directly. A name not among the listed files leaves SelectedIndex
						// at -1, which that handler treats like the IDS_NONE entry, clearing
						// HGridFile. With no stored name index 0 is selected. On the first
						// InitControl run the list is still empty, and InitHFix chooses the file
						// afterwards.
						if(cBHFixFile.Items.Count>0)
						{
							if(datumPar.HGridFile!="")
							{
								this.cBHFixFile.Text=datumPar.HGridFile;
								this.cBHFixFile_SelectedIndexChanged(sender,e);
							}
							else
							{
								this.cBHFixFile.SelectedIndex=0;
							}
						}	
						break;
				case (int)Coord.HighEnum.FreeSurvey:
						itmA = new ListViewItem(Resource.IDS_HFIX_FREE_H0);
						itmA.SubItems.Add(datumPar.FHPs.H0.ToString());
						itmB = new ListViewItem(Resource.IDS_HFIX_FREE_Kb);
						itmB.SubItems.Add(datumPar.FHPs.Kb.ToString());
						itmC = new ListViewItem(Resource.IDS_HFIX_FREE_Kl);
						itmC.SubItems.Add(datumPar.FHPs.Kl.ToString());
						itmD = new ListViewItem(Resource.IDS_HFIX_FREE_B0);
						itmD.SubItems.Add(datumPar.FHPs.szB0);
						itmE = new ListViewItem(Resource.IDS_HFIX_FREE_L0);
						itmE.SubItems.Add(datumPar.FHPs.szL0);
						
						labelHModel.Visible = false;
						cBHCaluse.Visible = false;
				        cBHFixFile.Visible=false;

						listHFix.Items.Add(itmA);
						listHFix.Items.Add(itmB);
						listHFix.Items.Add(itmC);
						listHFix.Items.Add(itmD);
						listHFix.Items.Add(itmE);
						break;
			}
			
			listHFix.Refresh();
			datumPar.HeightModel = cBHeightFix.SelectedIndex;
			IsSaved=false;
		}

		/// <summary>
		/// Acts only in the HFix height model and is ignored otherwise. The rows carry the literal
		/// labels A–F, X0 and Y0 that the height commit code switches on. Constant uses A; Pane and
		/// CurveLine use A, B, C, X0 and Y0; Curve uses all eight.
		/// </summary>
		private void cBHCaluse_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cBHeightFix.SelectedIndex==(int)Coord.HighEnum.HFix)
			{	
				listHFix.Items.Clear();
				ListViewItem itmA = new ListViewItem("A");
				itmA.SubItems.Add(datumPar.HPs.A.ToString());
				ListViewItem itmB = new ListViewItem("B");
				itmB.SubItems.Add(datumPar.HPs.B.ToString());
				ListViewItem itmC = new ListViewItem("C");
				itmC.SubItems.Add(datumPar.HPs.C.ToString());
				ListViewItem itmD = new ListViewItem("D");
				itmD.SubItems.Add(datumPar.HPs.D.ToString());
				ListViewItem itmE = new ListViewItem("E");
				itmE.SubItems.Add(datumPar.HPs.E.ToString());
				ListViewItem itmF = new ListViewItem("F");
				itmF.SubItems.Add(datumPar.HPs.F.ToString());
				ListViewItem itmX0 = new ListViewItem("X0");
				itmX0.SubItems.Add(datumPar.HPs.X0.ToString());
				ListViewItem itmY0 = new ListViewItem("Y0");
				itmY0.SubItems.Add(datumPar.HPs.Y0.ToString());
				
				textHInput.Visible = false;
				textHInput.Text = "";

				switch(cBHCaluse.SelectedIndex)
				{
					case	(int)Coord.HFixEnum.None:
							break;
					case	(int)Coord.HFixEnum.Constant:
							listHFix.Items.Add(itmA);
							break;
					case	(int)Coord.HFixEnum.Pane:
							listHFix.Items.Add(itmA);
							listHFix.Items.Add(itmB);
							listHFix.Items.Add(itmC);
							listHFix.Items.Add(itmX0);
							listHFix.Items.Add(itmY0);
							break;
					case	(int)Coord.HFixEnum.Curve:
							listHFix.Items.Add(itmA);
							listHFix.Items.Add(itmB);
							listHFix.Items.Add(itmC);
							listHFix.Items.Add(itmD);
							listHFix.Items.Add(itmE);
							listHFix.Items.Add(itmF);
							listHFix.Items.Add(itmX0);
							listHFix.Items.Add(itmY0);
							break;
					case	(int)Coord.HFixEnum.CurveLine:
							listHFix.Items.Add(itmA);
							listHFix.Items.Add(itmB);
							listHFix.Items.Add(itmC);
							listHFix.Items.Add(itmX0);
							listHFix.Items.Add(itmY0);
							break;
				}

				listHFix.Refresh();
				// HFixModel changes only while the height model is HFix.
				datumPar.HFixModel = cBHCaluse.SelectedIndex;
				IsSaved = false;
			}
		}

		/// <summary>
		/// Acts only when a file is selected and the pane model is Grid. DatumReader.GetXYGridHead
		/// gets datumPar by ref, and the header is then written into rows 0–8, so the nine grid
		/// rows from cBPane_SelectedIndexChanged must already exist.
		/// </summary>
		private void cBXYGridFile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (cBXYGridFile.SelectedIndex != -1 && cBPane.SelectedIndex == (int)Coord.PaneEnum.Grid)
			{
				datumPar.XYGridFile=cBXYGridFile.SelectedItem.ToString();
				DatumReader.GetXYGridHead( SysPath,ref datumPar);
				this.ShowXYGridHead();
				IsSaved=false;
			}
		}

		/// <summary>
		/// Index 0 is the IDS_NONE entry added first by InitHFix, so only an index above 0 names a
		/// real file whose header is read. Index 0 or -1 blanks the value column and clears
		/// HGridFile.
		/// </summary>
		private void cBHFixFile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		    if(cBHeightFix.SelectedIndex==(int)Coord.HighEnum.Grid)
			{
				if(cBHFixFile.SelectedIndex>0)
				{
					datumPar.HGridFile=cBHFixFile.SelectedItem.ToString();
					DatumReader.GetHGridHead(SysPath,ref datumPar);
					this.ShowHGridHead();
					IsSaved=false;
				}
				else
				{
					for(int i=0;i<listHFix.Items.Count;i++)
					{
						listHFix.Items[i].SubItems[1].Text = "";
					}
					datumPar.HGridFile="";
					IsSaved=false;
				}

			}
		}
		#endregion Process CtrBox

		
		#region UI <--> data member

		/// <summary>
		/// Commits the open projection editor into PPs. Rows are identified by their label text, so
		/// the projection resource strings must all differ. An empty numeric field becomes 0, other
		/// text that does not parse throws; the string fields keep the raw text.
		/// </summary>
		private void listProjection_EnterValue()
		{
			// Uses nOldSelect_Projection rather than nOldSelect, so it still finds the row after
			// tabCtrlPar_SelectedIndexChanged has reset nOldSelect.
			if(!textInput.Visible && !cbTrueOrFlase.Visible)
				return ;

			// A stored index beyond the current rows, left over from a longer list, is ignored.
			if(nOldSelect_Projection >= 0 && nOldSelect_Projection < listProjection.Items.Count)
			{
				if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_LO)
				{
					datumPar.PPs.szLo = textInput.Text;
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_BO)
				{
					datumPar.PPs.szBo = textInput.Text;
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_BC)
				{
					datumPar.PPs.szBc = textInput.Text;
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_NF)
				{
					datumPar.PPs.NF = MyDoubleParse(textInput.Text);
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_EF)
				{
					datumPar.PPs.EF = MyDoubleParse(textInput.Text);
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_KO)
				{
					datumPar.PPs.Ko = MyDoubleParse(textInput.Text);
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_B1)
				{
					datumPar.PPs.szB1 = textInput.Text;
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_B2)
				{
					datumPar.PPs.szB2 = textInput.Text;
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_B1_Oblique)
				{
					datumPar.PPs.szB1 = textInput.Text;
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_B2_Oblique)
				{
					datumPar.PPs.szB2 = textInput.Text;
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_PH)
				{
					datumPar.PPs.PH = MyDoubleParse(textInput.Text);
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_ADD) {
                    // Index 0 of cbTrueOrFlase means true; listProjection_SelectedIndexChanged
                    // selects 0 for row text "True", "true", "t" or "T", and 1 for anything else.
                    if (cbTrueOrFlase.SelectedIndex == 0)
                    {
                        datumPar.PPs.bAdd = true;
                    }
                    else
                    {
                        datumPar.PPs.bAdd=false;
                    }
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_NORTH) {
				    if(cbTrueOrFlase.SelectedIndex == 0)
				    {
				        datumPar.PPs.North=true;
				    }
				    else
				    {
				        datumPar.PPs.North=false;
				    }
				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_EATH) {
				    if(cbTrueOrFlase.SelectedIndex == 0)
				    {
				        datumPar.PPs.Eath=true;
				    }
				    else{
				        datumPar.PPs.Eath=false;
				    }
				}

				// After the store, the row text is updated and the editor hidden, so a second call
				// finds no editor open and returns at once.
				if(	listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_LO
					|| listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_BO
					|| listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_BC
					|| listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_NF
					|| listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_EF
					|| listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_KO
					|| listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_B1
					|| listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_B2
					|| listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_B1_Oblique
					|| listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_B2_Oblique
					|| listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_PH
					)
				{
                    listProjection.Items[nOldSelect_Projection].SubItems[1].Text = textInput.Text;
					textInput.Text = "";
					textInput.Visible = false;
					IsSaved = false;

				}
				else if(listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_ADD || listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_NORTH || listProjection.Items[nOldSelect_Projection].SubItems[0].Text == Resource.IDS_PROJPAR_EATH)
				{
					// Boolean rows show the combo's display text, which decides the initial choice
					// the next time the row is opened.
					listProjection.Items[nOldSelect_Projection].SubItems[1].Text = cbTrueOrFlase.Text;
					cbTrueOrFlase.Visible=false;
					IsSaved = false;
				}
			}
		}

		/// <summary>
		/// Commits both conversion editors whether or not they are visible. Each saves its UI into
		/// its bound object, and datumPar receives the result of that object's Clone(). The editors
		/// stay bound to their current objects until the next model change or cBConvertListUpdate
		/// rebinds them.
		/// </summary>
		private void listConvert_EnterValue()
		{
            ctl7ParaEditor1.SaveFromUI();
            datumPar.SPs = ctl7ParaEditor1.SPs.Clone();
            ctlParaPolyRegressionEditor1.SaveFromUI();
            datumPar.PolyRegression = ctlParaPolyRegressionEditor1.PolyRegression.Clone();
		}

		/// <summary>
		/// Unlike the projection commit, an empty box is not written here: the method returns and
		/// the stored value stays. Grid and PolynomialFitting have no branch because their rows are
		/// never edited through textPInput.
		/// </summary>
		private void ListXYGrid_EnterValue()
		{
			if(!textPInput.Visible || textPInput.Text == "")
				return ;
            #region Four
			if(cBPane.SelectedIndex == (int)Coord.PaneEnum.Four)
			{
				textPInput.Visible = false;
				if(nOldSelect_XYGrid >=0 && nOldSelect_XYGrid < listXYGrid.Items.Count)
				{
					if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANEPAR_DX)
					{
						datumPar.FPs.DX = MyDoubleParse(textPInput.Text);
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANEPAR_DY)
					{
						datumPar.FPs.DY = MyDoubleParse(textPInput.Text);
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANEPAR_K)
					{
						datumPar.FPs.K = MyDoubleParse(textPInput.Text);
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANEPAR_T)
					{
						datumPar.FPs.szT = textPInput.Text;
					}
					
					listXYGrid.Items[nOldSelect_XYGrid].SubItems[1].Text = textPInput.Text;
					textPInput.Visible = false;					
				}
				IsSaved = false;
			}
            #endregion
            #region TGOFour
			else if(cBPane.SelectedIndex == (int)Coord.PaneEnum.TGO)
			{
				textPInput.Visible = false;
				if(nOldSelect_XYGrid >=0 && nOldSelect_XYGrid < listXYGrid.Items.Count)
				{
					if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_DX)
					{
						datumPar.TFPs.DX = MyDoubleParse(textPInput.Text);
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_DY)
					{
						datumPar.TFPs.DY = MyDoubleParse(textPInput.Text);
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_K)
					{
						datumPar.TFPs.K = MyDoubleParse(textPInput.Text);
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_T)
					{
						// The GetRadian result is discarded; if the call throws, szT is not stored
						// and the row keeps its old text.
						Coord.GetRadian(1, textPInput.Text, true);
						datumPar.TFPs.szT = textPInput.Text;
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_X0)
					{
						datumPar.TFPs.X0 = MyDoubleParse(textPInput.Text);
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_Y0)
					{
						datumPar.TFPs.Y0 = MyDoubleParse(textPInput.Text);
					}
					
					listXYGrid.Items[nOldSelect_XYGrid].SubItems[1].Text = textPInput.Text;
					textPInput.Visible = false;
					IsSaved = false;
				}
			}
            #endregion
            #region FreePane
			else if(cBPane.SelectedIndex == (int)Coord.PaneEnum.FreeSurvey)
			{
				textPInput.Visible = false;
				if(nOldSelect_XYGrid >=0 && nOldSelect_XYGrid < listXYGrid.Items.Count)
				{
					if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_DX)
					{
						datumPar.FFPs.DX = MyDoubleParse(textPInput.Text);
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_DY)
					{
						datumPar.FFPs.DY = MyDoubleParse(textPInput.Text);
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_K)
					{
						datumPar.FFPs.K = MyDoubleParse(textPInput.Text);
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_T)
					{
						Coord.GetRadian(1, textPInput.Text, true);
						datumPar.FFPs.szT = textPInput.Text;
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_X0)
					{
						datumPar.FFPs.X0 = MyDoubleParse(textPInput.Text);
					}
					else if(listXYGrid.Items[nOldSelect_XYGrid].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_Y0)
					{
						datumPar.FFPs.Y0 = MyDoubleParse(textPInput.Text);
					}
					
					listXYGrid.Items[nOldSelect_XYGrid].SubItems[1].Text = textPInput.Text;
					textPInput.Visible = false;
					IsSaved = false;
				}
			}
            #endregion
		}

		/// <summary>
		/// Commits the open height editor into HPs, THPs or FHPs depending on the model. HFix rows
		/// are matched by their literal labels and TGO and FreeSurvey rows by resource strings. B0
		/// and L0 keep the raw text, and every other field goes through MyDoubleParse. The Grid
		/// model has no branch since its rows are read-only.
		/// </summary>
		private void ListHFix_EnterValue()
		{
			if(!textHInput.Visible || textHInput.Text == "")
				return ;

			else if(cBHeightFix.SelectedIndex == (int)Coord.HighEnum.HFix && cBHCaluse.SelectedIndex != (int)Coord.HFixEnum.None)
			{
				textHInput.Visible = false;
				if(nOldSelect_HFix >=0 && nOldSelect_HFix < listHFix.Items.Count)
				{
					switch(listHFix.Items[nOldSelect_HFix].SubItems[0].Text)
					{
						case	"A":
							datumPar.HPs.A = MyDoubleParse(textHInput.Text);
							break;
						case	"B":
							datumPar.HPs.B = MyDoubleParse(textHInput.Text);
							break;
						case	"C":
							datumPar.HPs.C = MyDoubleParse(textHInput.Text);
							break;
						case	"D":
							datumPar.HPs.D = MyDoubleParse(textHInput.Text);
							break;
						case	"E":
							datumPar.HPs.E = MyDoubleParse(textHInput.Text);
							break;
						case	"F":
							datumPar.HPs.F = MyDoubleParse(textHInput.Text);
							break;
						case	"X0":
							datumPar.HPs.X0 = MyDoubleParse(textHInput.Text);
							break;
						case	"Y0":
							datumPar.HPs.Y0 = MyDoubleParse(textHInput.Text);
							break;							
					}
					
					listHFix.Items[nOldSelect_HFix].SubItems[1].Text = textHInput.Text;
					textHInput.Visible = false;
					IsSaved = false;
				}
			}
			else if(cBHeightFix.SelectedIndex == (int)Coord.HighEnum.TGO)
			{
				textHInput.Visible = false;
				if(nOldSelect_HFix >=0 && nOldSelect_HFix < listHFix.Items.Count)
				{
					if(listHFix.Items[nOldSelect_HFix].SubItems[0].Text == Resource.IDS_HFIX_TGO_H0)
					{
						datumPar.THPs.H0 = MyDoubleParse(textHInput.Text);
					}
					else if(listHFix.Items[nOldSelect_HFix].SubItems[0].Text == Resource.IDS_HFIX_TGO_Kb)
					{
						datumPar.THPs.Kb = MyDoubleParse(textHInput.Text);
					}
					else if(listHFix.Items[nOldSelect_HFix].SubItems[0].Text == Resource.IDS_HFIX_TGO_Kl)
					{
						datumPar.THPs.Kl = MyDoubleParse(textHInput.Text);
					}
					else if(listHFix.Items[nOldSelect_HFix].SubItems[0].Text == Resource.IDS_HFIX_TGO_N0)
					{
						datumPar.THPs.N0 = MyDoubleParse(textHInput.Text);
					}
					else if(listHFix.Items[nOldSelect_HFix].SubItems[0].Text == Resource.IDS_HFIX_TGO_E0)
					{
						datumPar.THPs.E0 = MyDoubleParse(textHInput.Text);
					}
					
					listHFix.Items[nOldSelect_HFix].SubItems[1].Text = textHInput.Text;
					textHInput.Visible = false;
					IsSaved = false;
				}
			}
			else if(cBHeightFix.SelectedIndex == (int)Coord.HighEnum.FreeSurvey)
			{
				textHInput.Visible = false;
				if(nOldSelect_HFix >=0 && nOldSelect_HFix < listHFix.Items.Count)
				{
					if(listHFix.Items[nOldSelect_HFix].SubItems[0].Text == Resource.IDS_HFIX_FREE_H0)
					{
						datumPar.FHPs.H0 = MyDoubleParse(textHInput.Text);
					}
					else if(listHFix.Items[nOldSelect_HFix].SubItems[0].Text == Resource.IDS_HFIX_FREE_Kb)
					{
						datumPar.FHPs.Kb = MyDoubleParse(textHInput.Text);
					}
					else if(listHFix.Items[nOldSelect_HFix].SubItems[0].Text == Resource.IDS_HFIX_FREE_Kl)
					{
						datumPar.FHPs.Kl = MyDoubleParse(textHInput.Text);
					}
					else if(listHFix.Items[nOldSelect_HFix].SubItems[0].Text == Resource.IDS_HFIX_FREE_B0)
					{
						datumPar.FHPs.szB0 = textHInput.Text;
					}
					else if(listHFix.Items[nOldSelect_HFix].SubItems[0].Text == Resource.IDS_HFIX_FREE_L0)
					{
						datumPar.FHPs.szL0 = textHInput.Text;
					}
					
					listHFix.Items[nOldSelect_HFix].SubItems[1].Text = textHInput.Text;
					textHInput.Visible = false;
					IsSaved = false;
				}
			}
			
		}


		#endregion

		
		#region events

		/// <summary>
		/// WinForms raises SelectedIndexChanged once when the old row is deselected and again when
		/// the new row is selected. This handler commits the open editor on the deselect call, when
		/// no row is selected, and opens an editor over the new row on the select call. bFirstTime
		/// is true when neither editor was visible, and then nothing is committed. An empty text
		/// box is committed as "0".
		/// </summary>
		private void listProjection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try{
                bool bFirstTime  = false;
                if (!textInput.Visible && !cbTrueOrFlase.Visible)
                    bFirstTime = true;

				textInput.Visible = false;
				cbTrueOrFlase.Visible=false;
				if(nOldSelect >=0 && nOldSelect < listProjection.Items.Count && listProjection.SelectedIndices.Count==0)
				{
					if(!bFirstTime)
					{
						if(textInput.Text == "")
						{
							textInput.Text	= "0";
						}

						if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_LO)
						{
							datumPar.PPs.szLo = textInput.Text;
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_NF)
						{
							datumPar.PPs.NF = MyDoubleParse(textInput.Text);
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_EF)
						{
							datumPar.PPs.EF = MyDoubleParse(textInput.Text);
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_BO)
						{
							datumPar.PPs.szBo = textInput.Text;
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_BC)
						{
							datumPar.PPs.szBc = textInput.Text;
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_KO)
						{
							datumPar.PPs.Ko = MyDoubleParse(textInput.Text);
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B1)
						{
							datumPar.PPs.szB1 = textInput.Text;
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B2)
						{
							datumPar.PPs.szB2 = textInput.Text;
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B1_Oblique)
						{
							datumPar.PPs.szB1 = textInput.Text;
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B2_Oblique)
						{
							datumPar.PPs.szB2 = textInput.Text;
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_PH)
						{
							datumPar.PPs.PH = MyDoubleParse(textInput.Text);
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_ADD)
						{
						    if(cbTrueOrFlase.SelectedIndex == 0)
						    {
						        datumPar.PPs.bAdd=true;
						    }
						    else{
						        datumPar.PPs.bAdd=false;
						    }
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_NORTH)
						{
                            if (cbTrueOrFlase.SelectedIndex == 0)
                            {
                                datumPar.PPs.North = true;
                            }
                            else
                            {
                                datumPar.PPs.North = false;
                            }
						}
						else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_EATH)
						{
                            if (cbTrueOrFlase.SelectedIndex == 0)
                            {
                                datumPar.PPs.Eath = true;
                            }
                            else
                            {
                                datumPar.PPs.Eath = false;
                            }
                        }

						if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_LO 
							|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_BO
							|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_BC
							|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_NF 
							|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_EF
							|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_KO
							|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B1
							|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B2
							|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B1_Oblique
							|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B2_Oblique
							|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_PH
							)
						{
							listProjection.Items[nOldSelect].SubItems[1].Text = textInput.Text;
							textInput.Text = "";
							textInput.Visible = false;
							IsSaved = false;
	                    }
					    else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_ADD ||  listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_NORTH ||  listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_EATH)
					    {
						    listProjection.Items[nOldSelect].SubItems[1].Text = cbTrueOrFlase.Text;
						    cbTrueOrFlase.Visible=false;
						    IsSaved = false;
					    }
					}		
				}


				if(listProjection.SelectedIndices.Count > 0)
				{
					int index = listProjection.SelectedIndices[0];
					// Both indexes take the new row: nOldSelect for the next deselect call, and
					// nOldSelect_Projection for listProjection_EnterValue.
					nOldSelect = index;
					nOldSelect_Projection = index;
					
					if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_LO 
						|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_BO
						|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_BC
						|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_NF 
						|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_EF
						|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_KO
						|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B1
						|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B2
						|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B1_Oblique
						|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_B2_Oblique
						|| listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_PH
						)
					{
						cbTrueOrFlase.Visible=false;
						textInput.Visible = true;
						textInput.Width = listProjection.Columns[1].Width - 5;
						// The editor is laid over the value column. X is the list's X plus the
						// first column's width plus 7, Y is the list's Y plus the row's top plus
						// 4, and the width is the value column minus 5. For a list at (10, 40)
						// with a 120-pixel first column and the row's top at 18, the box lands at
						// (137, 62).
						textInput.Location = new Point(listProjection.Location.X + listProjection.Columns[0].Width + 7,listProjection.Location.Y + listProjection.Items[index].Bounds.Location.Y + 4);
						textInput.Text = listProjection.Items[index].SubItems[1].Text;
                        // Focusing and selecting all lets the first keystroke replace the old
                        // value.
                        textInput.Focus();
						textInput.SelectAll();
					}
					else if(listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_ADD || listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_NORTH || listProjection.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PROJPAR_EATH)
					{
						cbTrueOrFlase.Visible=true;
						textInput.Visible=false;
						cbTrueOrFlase.Width = listProjection.Columns[1].Width - 5;
						cbTrueOrFlase.Location = new Point(listProjection.Location.X + listProjection.Columns[0].Width + 7,listProjection.Location.Y + listProjection.Items[index].Bounds.Location.Y+4);
						// The stored row text decides the initial choice: "True", "true", "t" or
						// "T" select index 0, and anything else selects index 1.
						if(listProjection.Items[index].SubItems[1].Text=="True"||listProjection.Items[index].SubItems[1].Text=="true"||listProjection.Items[index].SubItems[1].Text=="t"||listProjection.Items[index].SubItems[1].Text=="T")
						{
							cbTrueOrFlase.SelectedIndex = 0;
						}
						else{
							cbTrueOrFlase.SelectedIndex = 1;
						}
					}
				}
		}catch(Exception sec)
			{
				string errormessage=sec.Message;
				System.Windows.Forms.MessageBox.Show(Resource.IDS_ERR_DATFORMAT);
                // A parse failure shows the format message and resets the box to the row's last
                // stored text; datumPar keeps its value because the throw happens before the
                // assignment.
                textInput.Text = listProjection.Items[nOldSelect].SubItems[1].Text;
			}
			
			
		}

		/// <summary>
		/// Follows the same deselect-commit, select-open pattern as the projection list, separately
		/// for each pane model. Only the Four branch turns an empty box into "0"; TGO and
		/// FreeSurvey pass the text as it is to MyDoubleParse, which reads empty as 0. In Grid mode
		/// the rows are read-only and the editor is only hidden.
		/// </summary>
		private void listXYGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(cBPane.SelectedIndex == (int)Coord.PaneEnum.Four)
				{
					textPInput.Visible = false;
					if(nOldSelect >=0 && nOldSelect < listXYGrid.Items.Count && listXYGrid.SelectedIndices.Count==0)
					{
						if(textPInput.Text == "")
						{
							textPInput.Text	= "0";
						}
						if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANEPAR_DX)
						{
							datumPar.FPs.DX = MyDoubleParse(textPInput.Text);
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANEPAR_DY)
						{
							datumPar.FPs.DY = MyDoubleParse(textPInput.Text);
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANEPAR_K)
						{
							datumPar.FPs.K = MyDoubleParse(textPInput.Text);
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANEPAR_T)
						{
							datumPar.FPs.szT = textPInput.Text;
						}
							
						listXYGrid.Items[nOldSelect].SubItems[1].Text = textPInput.Text;
						textPInput.Text = "";
						textPInput.Visible = false;
						IsSaved = false;
					}
					
					if(listXYGrid.SelectedIndices.Count > 0)
					{
						textPInput.Visible = true;
						int index = listXYGrid.SelectedIndices[0];
						textPInput.Width = listXYGrid.Columns[1].Width - 5;
						textPInput.Location = new Point(listXYGrid.Location.X + listXYGrid.Columns[0].Width + 7,listXYGrid.Location.Y + listXYGrid.Items[index].Bounds.Y+4);
						textPInput.Text = listXYGrid.Items[index].SubItems[1].Text;
						// nOldSelect_XYGrid follows nOldSelect so ListXYGrid_EnterValue can still
						// commit this row after a tab or model change.
						nOldSelect = index;
						nOldSelect_XYGrid = index;
					}
				}
				else if(cBPane.SelectedIndex == (int)Coord.PaneEnum.TGO)
				{
					textPInput.Visible = false;
					if(nOldSelect >=0 && nOldSelect < listXYGrid.Items.Count && listXYGrid.SelectedIndices.Count==0)
					{
						if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_DX)
						{
							datumPar.TFPs.DX = MyDoubleParse(textPInput.Text);
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_DY)
						{
							datumPar.TFPs.DY = MyDoubleParse(textPInput.Text);
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_K)
						{
							datumPar.TFPs.K = MyDoubleParse(textPInput.Text);
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_T)
						{
							Coord.GetRadian(1,textPInput.Text , true);
							datumPar.TFPs.szT = textPInput.Text;
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_X0)
						{
							datumPar.TFPs.X0 = MyDoubleParse(textPInput.Text);
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_Y0)
						{
							datumPar.TFPs.Y0 = MyDoubleParse(textPInput.Text);
						}
						
						listXYGrid.Items[nOldSelect].SubItems[1].Text = textPInput.Text;
						textPInput.Text = "";
						textPInput.Visible = false;
						IsSaved = false;
					}
					
					if(listXYGrid.SelectedIndices.Count > 0)
					{
						textPInput.Visible = true;
						int index = listXYGrid.SelectedIndices[0];
						textPInput.Width = listXYGrid.Columns[1].Width - 5;
						textPInput.Location = new Point(listXYGrid.Location.X + listXYGrid.Columns[0].Width + 7,listXYGrid.Location.Y + listXYGrid.Items[index].Bounds.Y+4);
						textPInput.Text = listXYGrid.Items[index].SubItems[1].Text;
						nOldSelect = index;
						nOldSelect_XYGrid = index;
					}
					
				
				}
				else if(cBPane.SelectedIndex == (int)Coord.PaneEnum.Grid)
				{
					textPInput.Visible = false;
				}
				else if(cBPane.SelectedIndex == (int)Coord.PaneEnum.FreeSurvey)
				{
					textPInput.Visible = false;
					if(nOldSelect >=0 && nOldSelect < listXYGrid.Items.Count && listXYGrid.SelectedIndices.Count==0)
					{
						if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_DX)
						{
							datumPar.FFPs.DX = MyDoubleParse(textPInput.Text);
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_DY)
						{
							datumPar.FFPs.DY = MyDoubleParse(textPInput.Text);
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_K)
						{
							datumPar.FFPs.K = MyDoubleParse(textPInput.Text);
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_T)
						{
							Coord.GetRadian(1,textPInput.Text, true);
							datumPar.FFPs.szT = textPInput.Text;
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_X0)
						{
							datumPar.FFPs.X0 = MyDoubleParse(textPInput.Text);
						}
						else if(listXYGrid.Items[nOldSelect].SubItems[0].Text == Resource.IDS_PANE_TGOPANE_Y0)
						{
							datumPar.FFPs.Y0 = MyDoubleParse(textPInput.Text);
						}
						
						listXYGrid.Items[nOldSelect].SubItems[1].Text = textPInput.Text;
						textPInput.Text = "";
						textPInput.Visible = false;
						IsSaved = false;
					}
					
					if(listXYGrid.SelectedIndices.Count > 0)
					{
						textPInput.Visible = true;
						int index = listXYGrid.SelectedIndices[0];
						textPInput.Width = listXYGrid.Columns[1].Width - 5;
						textPInput.Location = new Point(listXYGrid.Location.X + listXYGrid.Columns[0].Width + 7,listXYGrid.Location.Y + listXYGrid.Items[index].Bounds.Y+4);
						textPInput.Text = listXYGrid.Items[index].SubItems[1].Text;
						nOldSelect = index;
						nOldSelect_XYGrid = index;
					}
				
				}
			}
			catch(Exception secondx)
			{   string errormessage=secondx.Message;
				System.Windows.Forms.MessageBox.Show(Resource.IDS_ERR_DATFORMAT);
			}
			
		}

		/// <summary>
		/// Same deselect-commit, select-open pattern for the height list. HFix rows can be edited
		/// only when a sub-model other than None is chosen, and the Grid and None height models
		/// only hide the editor.
		/// </summary>
		private void listHFix_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				
				if(cBHeightFix.SelectedIndex == (int)Coord.HighEnum.HFix && cBHCaluse.SelectedIndex !=	(int)Coord.HFixEnum.None)
				{
					textHInput.Visible = false;
					if(nOldSelect >=0 && nOldSelect < listHFix.Items.Count && listHFix.SelectedIndices.Count==0)
					{
						if(textHInput.Text == "")
						{
							textHInput.Text	= "0";
						}
						switch(listHFix.Items[nOldSelect].SubItems[0].Text)
						{
							case	"A":
								datumPar.HPs.A = MyDoubleParse(textHInput.Text);
								break;
							case	"B":
								datumPar.HPs.B = MyDoubleParse(textHInput.Text);
								break;
							case	"C":
								datumPar.HPs.C = MyDoubleParse(textHInput.Text);
								break;
							case	"D":
								datumPar.HPs.D = MyDoubleParse(textHInput.Text);
								break;
							case	"E":
								datumPar.HPs.E = MyDoubleParse(textHInput.Text);
								break;
							case	"F":
								datumPar.HPs.F = MyDoubleParse(textHInput.Text);
								break;
							case	"X0":
								datumPar.HPs.X0 = MyDoubleParse(textHInput.Text);
								break;
							case	"Y0":
								datumPar.HPs.Y0 = MyDoubleParse(textHInput.Text);
								break;							
						}
						
						listHFix.Items[nOldSelect].SubItems[1].Text = textHInput.Text;
						textHInput.Text = "";
						textHInput.Visible = false;
						IsSaved = false;
					}
					
					if(listHFix.SelectedIndices.Count > 0)
					{
						textHInput.Visible = true;
						int index = listHFix.SelectedIndices[0];
						textHInput.Width = listHFix.Columns[1].Width - 5;
						textHInput.Location = new Point(listHFix.Location.X + listHFix.Columns[0].Width + 7,listHFix.Location.Y + listHFix.Items[index].Bounds.Location.Y+4);
						textHInput.Text = listHFix.Items[index].SubItems[1].Text;
						// nOldSelect_HFix follows nOldSelect so ListHFix_EnterValue can still
						// commit this row after a tab or model change.
						nOldSelect = index;
						nOldSelect_HFix = index;
					}
				}
				else if(cBHeightFix.SelectedIndex == (int)Coord.HighEnum.TGO)
				{
					textHInput.Visible = false;
					if(nOldSelect >=0 && nOldSelect < listHFix.Items.Count && listHFix.SelectedIndices.Count==0)
					{
						if(listHFix.Items[nOldSelect].SubItems[0].Text == Resource.IDS_HFIX_TGO_H0)
						{
							datumPar.THPs.H0 = MyDoubleParse(textHInput.Text);
						}
						else if(listHFix.Items[nOldSelect].SubItems[0].Text == Resource.IDS_HFIX_TGO_Kb)
						{
							datumPar.THPs.Kb = MyDoubleParse(textHInput.Text);
						}
						else if(listHFix.Items[nOldSelect].SubItems[0].Text == Resource.IDS_HFIX_TGO_Kl)
						{
							datumPar.THPs.Kl = MyDoubleParse(textHInput.Text);
						}
						else if(listHFix.Items[nOldSelect].SubItems[0].Text == Resource.IDS_HFIX_TGO_N0)
						{
							datumPar.THPs.N0 = MyDoubleParse(textHInput.Text);
						}
						else if(listHFix.Items[nOldSelect].SubItems[0].Text == Resource.IDS_HFIX_TGO_E0)
						{
							datumPar.THPs.E0 = MyDoubleParse(textHInput.Text);
						}
						
						listHFix.Items[nOldSelect].SubItems[1].Text = textHInput.Text;
						textHInput.Text = "";
						textHInput.Visible = false;
						IsSaved = false;
					}
					
					if(listHFix.SelectedIndices.Count > 0)
					{
						textHInput.Visible = true;
						int index = listHFix.SelectedIndices[0];
						textHInput.Width = listHFix.Columns[1].Width - 5;
						textHInput.Location = new Point(listHFix.Location.X + listHFix.Columns[0].Width + 7,listHFix.Location.Y + listHFix.Items[index].Bounds.Location.Y+4);
						textHInput.Text = listHFix.Items[index].SubItems[1].Text;
						nOldSelect = index;
						nOldSelect_HFix = index;
					}
				}
			    else if(cBHeightFix.SelectedIndex == (int)Coord.HighEnum.FreeSurvey)
                {
					textHInput.Visible = false;
					if(nOldSelect >=0 && nOldSelect < listHFix.Items.Count && listHFix.SelectedIndices.Count==0)
					{
						if(listHFix.Items[nOldSelect].SubItems[0].Text == Resource.IDS_HFIX_FREE_H0)
						{
							datumPar.FHPs.H0 = MyDoubleParse(textHInput.Text);
						}
						else if(listHFix.Items[nOldSelect].SubItems[0].Text == Resource.IDS_HFIX_FREE_Kb)
						{
							datumPar.FHPs.Kb = MyDoubleParse(textHInput.Text);
						}
						else if(listHFix.Items[nOldSelect].SubItems[0].Text == Resource.IDS_HFIX_FREE_Kl)
						{
							datumPar.FHPs.Kl = MyDoubleParse(textHInput.Text);
						}
						else if(listHFix.Items[nOldSelect].SubItems[0].Text == Resource.IDS_HFIX_FREE_B0)
						{
							datumPar.FHPs.szB0 = textHInput.Text;
						}
						else if(listHFix.Items[nOldSelect].SubItems[0].Text == Resource.IDS_HFIX_FREE_L0)
						{
							datumPar.FHPs.szL0 = textHInput.Text;
						}
						
						listHFix.Items[nOldSelect].SubItems[1].Text = textHInput.Text;
						textHInput.Text = "";
						textHInput.Visible = false;
						IsSaved = false;
					}
					
					if(listHFix.SelectedIndices.Count > 0)
					{
						textHInput.Visible = true;
						int index = listHFix.SelectedIndices[0];
						textHInput.Width = listHFix.Columns[1].Width - 5;
						textHInput.Location = new Point(listHFix.Location.X + listHFix.Columns[0].Width + 7,listHFix.Location.Y + listHFix.Items[index].Bounds.Location.Y+4);
						textHInput.Text = listHFix.Items[index].SubItems[1].Text;
						nOldSelect = index;
						nOldSelect_HFix = index;
					}
				}
                else
				    textHInput.Visible = false;
			}
			catch(Exception sec)
			{  	string errormessage=sec.Message;
				System.Windows.Forms.MessageBox.Show(Resource.IDS_ERR_DATFORMAT);
			}
		}
		

	
		/// <summary>
		/// Checks the trimmed name against characters that Windows file names cannot contain,
		/// including tab and two other control characters, then saves. A successful save shows the
		/// saved message unless the overwrite was cancelled. A false result shows the failure
		/// message only when Issavefailed is set, which after an empty name comes on top of the
		/// name message from SaveDatumFromUI. Unless the name was rejected, the drop-down is
		/// refreshed from GeoPath so a newly created file appears.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
            string strName = tbDatumNames.Text.Trim();
            char[] mybadCharArray = new char[] { '*', '\\', '/', ':', '?', '"', '|', '<', '>', '"', '\\', '\x0009', (char)0x07, (char)0x08 };

            //  "  \  /  :  ?  <  >  | 

            if (strName.IndexOfAny(mybadCharArray) >= 0)
            {
                MessageBox.Show(Resource.strInvalidInput);
            }
            else
            {
                if (SaveDatumFromUI())
                {
                    if (!Issavecanceled)
                    {
                        MessageBox.Show(Resource.IDS_FILE_Saved);
                        IsSaved = true;
                    }
                }
                else
                {
                    if (Issavefailed)
                    {
                        MessageBox.Show(Resource.IDS_SAVE_FAIL);
                    }
                }
                this.InitDatumFile("*.dam");
            }
		}
		/// <summary>
		/// Switching tabs commits every open editor into datumPar, so values typed on the tab being
		/// left are kept. It also resets nOldSelect, so the shared row index from one list is not
		/// applied to another.
		/// </summary>
		private void tabCtrlPar_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			nOldSelect = -1;
			this.listConvert_EnterValue();
			this.ListHFix_EnterValue();
			this.listProjection_EnterValue();
			this.ListXYGrid_EnterValue();
			this.ListHFix_EnterValue();
		}
		/// <summary>
		/// Collects what the handlers do not store directly. A name with a forbidden character
		/// shows a message and returns false before anything is written. Otherwise the enable check
		/// boxes become 1 or 0, and grid file names are kept only when the combo text is longer
		/// than two characters, so "ab" is stored as an empty name. Finally the open editors are
		/// committed.
		/// </summary>
		public bool EnterValue()
		{		
            string strName = tbDatumNames.Text.Trim();
            char[] mybadCharArray = new char[] { '*', '\\', '/', ':', '?', '"', '|', '<', '>', '"', '\\', '\x0009', (char)0x07, (char)0x08 };
                
            //  "  \  /  :  ?  <  >  | 

            if (strName.IndexOfAny(mybadCharArray) >= 0)
            {
                MessageBox.Show(Resource.strInvalidInput);
                return false;
            }
            else
            {   
                #region 二级格网，B格网，L格网，以及二级格网名称
                if (this.cbIsenable2ndXYGrid.Checked == true)
                {
                    this.datumPar.IsEnable2ndXYGrid = 1;
                }
                else
                {
                    this.datumPar.IsEnable2ndXYGrid = 0;
                }

                if (this.cbIsenableBGrid.Checked == true)
                {
                    this.datumPar.IsEnableBGrid = 1;
                }
                else
                {
                    this.datumPar.IsEnableBGrid = 0;
                }

                if (this.cbIsenableLGrid.Checked == true)
                {
                    this.datumPar.IsEnableLGrid = 1;
                }
                else
                {
                    this.datumPar.IsEnableLGrid = 0;
                }


                if (this.cBXYGridFile2.Text.Length > 2)
                {
                    datumPar.XYGridFile2 = cBXYGridFile2.Text;
                }
                else
                {
                    datumPar.XYGridFile2 = "";
                }

                if (this.cbBGridFile.Text.Length > 2)
                {
                    datumPar.BGridFile = cbBGridFile.Text;
                }
                else
                {
                    datumPar.BGridFile = "";
                }
                if (this.cbLGridFile.Text.Length > 2)
                {
                    datumPar.LGridFile = cbLGridFile.Text;
                }
                else
                {
                    datumPar.LGridFile = "";
                }
                #endregion

                #region 从专家设置里面获得所有参数的平差公式
                if (rbIsUseSimpleFormula.Checked == true) //
                {
                    datumPar.helmertformula = 0;
                    // The expert formula, processing-mode and encryption choices are written both
                    // into datumPar and into static fields of Coord, so they affect all Coord use
                    // in the process at once, whether or not the datum is then saved.
                    QUADATIA.CoordLib.Coord.helmertformula = 0;
                }
                else
                {
                    datumPar.helmertformula = 1;
                    QUADATIA.CoordLib.Coord.helmertformula = 1;
                }

                if (rbIsUse1fFormula.Checked == true) //
                {
                    datumPar.e2formula = 0;
                    QUADATIA.CoordLib.Coord.e2formula = 0;
                }
                else
                {
                    datumPar.e2formula = 1;
                    QUADATIA.CoordLib.Coord.e2formula = 1;
                }

                if (cbIsHdpowerProcessingmode.Checked == true) //
                {
                    datumPar.processingmode = 1;
                    QUADATIA.CoordLib.Coord.processingmode = 1;
                }
                else
                {
                    datumPar.processingmode = 0;
                    QUADATIA.CoordLib.Coord.processingmode = 0;
                }

                if (cbIsEncrypted.Checked == true) //
                {
                    datumPar.IsEncrypted = 1;
                    QUADATIA.CoordLib.Coord.IsEncrypted = 1;
                }
                else
                {
                    datumPar.IsEncrypted = 0;
                    QUADATIA.CoordLib.Coord.IsEncrypted = 0;
                }
                #endregion

                // DatumName takes the name box text untrimmed.
                this.DatumName = tbDatumNames.Text;
                this.listConvert_EnterValue();
                this.ListHFix_EnterValue();
                this.listProjection_EnterValue();
                this.ListXYGrid_EnterValue();
                ctlParaPolyFitEditor1.SaveFromUI();
                // The polynomial-fit editor is committed here rather than by a list method, and
                // datumPar.PolyFit receives its Clone() result.
                datumPar.PolyFit = ctlParaPolyFitEditor1.PolyFit.Clone();
                this.ListHFix_EnterValue();
                // The expand method already stored in datumPar by the radio handlers is copied to
                // Coord's static field as well.
                Coord.expandmethod = datumPar.expandmethod;
                return true;
            }
		}
	    private double MyDoubleParse(string txt)
	    {
			try{
				return Convert.ToDouble(txt);
			}
			catch
			{
                // Only an empty box reads as 0; other text goes up to the caller's format message.
                if (txt.Trim() != "") throw;
                return 0;
			}
	    }
        /// <summary>
        /// Enables or disables, together, the save button and the selectors, lists and text boxes
        /// of the ellipsoid, projection, conversion, pane and height tabs. The datum drop-down,
        /// name box, load button, the three editor controls and the extra-grid and expert tabs are
        /// not part of this set.
        /// </summary>
        private void SetAllParsReadOnly(bool bReadOnly)
        {
            buttonSave.Enabled = ! bReadOnly ;
            cBSEllipse.Enabled = !bReadOnly;
            cBDEllipse.Enabled = !bReadOnly;
            cBProjection.Enabled = !bReadOnly;
            cBConvert.Enabled = !bReadOnly;
            cBPane.Enabled = !bReadOnly;
            cBHeightFix.Enabled = !bReadOnly;
            cBHCaluse.Enabled = !bReadOnly;
            cBXYGridFile.Enabled = !bReadOnly;
            cBHFixFile.Enabled = !bReadOnly;
            listProjection.Enabled = !bReadOnly;
            listHFix.Enabled = !bReadOnly;
            listXYGrid.Enabled = !bReadOnly;
            textDA.Enabled = !bReadOnly;
            textDF.Enabled = !bReadOnly;
            textSA.Enabled = !bReadOnly;
            textSF.Enabled = !bReadOnly;
            textHInput.Enabled = !bReadOnly;
            textInput.Enabled  = !bReadOnly;
            textPInput.Enabled = !bReadOnly;

        }
        /// <summary>
        /// The item order defines the index stored in ProjModel and tested against ProjectionEnum.
        /// Clearing resets the selection to -1, so assigning a valid ProjModel afterwards always
        /// raises cBProjection_SelectedIndexChanged and builds the rows.
        /// </summary>
        private void InitProjection()
		{
			cBProjection.Items.Clear();
			cBProjection.Items.Add(Resource.IDS_Project_Gauss3);
			cBProjection.Items.Add(Resource.IDS_Project_Gauss6);
            cBProjection.Items.Add(Resource.IDS_Project_GaussUser);
			cBProjection.Items.Add(Resource.IDS_Project_Mecator);
			cBProjection.Items.Add(Resource.IDS_Project_UTM);
			cBProjection.Items.Add(Resource.IDS_Project_STM);
			cBProjection.Items.Add(Resource.IDS_Project_Labert1CCP);
			cBProjection.Items.Add(Resource.IDS_Project_Labert2CCP);
			cBProjection.Items.Add(Resource.IDS_Project_Stero);
			cBProjection.Items.Add(Resource.IDS_Project_Mecator_Oblique);
			cBProjection.Items.Add(Resource.IDS_Project_Mecator_HotineOblique);
			cBProjection.Items.Add(Resource.IDS_Project_doubleStero);
			cBProjection.Items.Add(Resource.IDS_Project_CassiniSoldner);
			cBProjection.Items.Add(Resource.IDS_Project_Web_Mecator);
			cBProjection.SelectedIndex = datumPar.ProjModel;
		}
	
		/// <summary>
		/// Item positions must match ConvertEnum, since both the stored ConvertModel and the
		/// handler's switch use them.
		/// </summary>
		private void InitConvert()
		{
            
			cBConvert.Items.Clear();
			cBConvert.Items.Add(Resource.IDS_NONE);
			cBConvert.Items.Add(Resource.IDS_Convert_Bursa);
			cBConvert.Items.Add(Resource.IDS_Convert_Modensky);
			cBConvert.Items.Add(Resource.IDS_Convert_Onetouch);
			cBConvert.Items.Add(Resource.IDS_Convert_PolyRegression);
			cBConvert.Items.Add(Resource.IDS_Convert_Modenskyten);
			cBConvert.SelectedIndex = datumPar.ConvertModel;
		}

		/// <summary>
		/// Fills the pane model list, then scans SysPath for grid files. The main XY grid combo
		/// gets IDS_NONE followed by *.ggf, *.zgf, *.bin and *.grd names in that order; the
		/// secondary, B and L grid combos get IDS_NONE followed by the *.grd names only. GetFiles
		/// throws if SysPath does not exist, which InitControl catches. The pane index is assigned
		/// before the file list is filled, so the later SelectedIndex = 0 is what raises
		/// cBXYGridFile_SelectedIndexChanged and loads a header in Grid mode.
		/// </summary>
		private void InitPane()
		{
			cBPane.Items.Clear();
			cBPane.Items.Add(Resource.IDS_NONE);
			cBPane.Items.Add(Resource.IDS_Pane_Four);
			cBPane.Items.Add(Resource.IDS_PANE_TGOPANE);
			cBPane.Items.Add(Resource.IDS_Pane_Grid);
			cBPane.Items.Add(Resource.IDS_PANE_FREEPANE);
			cBPane.Items.Add(Resource.IDS_Pane_PolyFit);
			cBPane.SelectedIndex = datumPar.PaneModel;

			//--Get *.zgf from Sys path
			DirectoryInfo di = new DirectoryInfo(SysPath);
			FileInfo[] files = di.GetFiles("*.zgf");
			FileInfo[] ggfiles=di.GetFiles( "*.ggf");
            FileInfo[] GeoTiles = di.GetFiles("*.bin");
            FileInfo[] Geotiles = di.GetFiles("*.grd");
			cBXYGridFile.Items.Clear();
			cBXYGridFile.Items.Add(Resource.IDS_NONE );
			foreach(FileInfo file in ggfiles)
			{
				cBXYGridFile.Items.Add(file.Name);
			}
			foreach(FileInfo file in files)
			{
				cBXYGridFile.Items.Add(file.Name);
			}
            foreach (FileInfo file in GeoTiles)
            {
                cBXYGridFile.Items.Add(file.Name);
            }
            foreach (FileInfo file in Geotiles)
            {
                cBXYGridFile.Items.Add(file.Name);
            }
			if(cBXYGridFile.Items.Count>0)
				cBXYGridFile.SelectedIndex = 0;
		    
            this.cBXYGridFile2.Items.Clear();
            this.cbBGridFile.Items.Clear();
            this.cbLGridFile.Items.Clear();
            
            this.cBXYGridFile2.Items.Add(Resource.IDS_NONE);
            this.cbBGridFile.Items.Add(Resource.IDS_NONE );
            this.cbLGridFile.Items.Add(Resource.IDS_NONE);
			foreach(FileInfo file in Geotiles)
			{
			    this.cBXYGridFile2.Items.Add(file.Name);
                this.cbBGridFile.Items.Add(file.Name);
                this.cbLGridFile.Items.Add(file.Name);
			}
            #region 新格网选择相关的选中事件
            // A stored secondary, B or L grid name is applied only when at least one file was
            // found besides IDS_NONE. It is set through Text, so a name not present in the folder
            // leaves no item selected.
            if (cBXYGridFile2.Items.Count >= 2)
            {
                if (datumPar.XYGridFile2 != "")
                {
                    this.cBXYGridFile2.Text = datumPar.XYGridFile2;
                }
                else
                {
                    this.cBXYGridFile2.SelectedIndex = 0;
                }
            }
            if (cbBGridFile.Items.Count >= 2)
            {
                if (datumPar.BGridFile != "")
                {
                    this.cbBGridFile.Text = datumPar.BGridFile;
                }
                else
                {
                    this.cbBGridFile.SelectedIndex = 0;
                }
            }
            if (cbLGridFile.Items.Count >= 2)
            {
                if (datumPar.LGridFile != "")
                {
                    this.cbLGridFile.Text = datumPar.LGridFile;
                }
                else
                {
                    this.cbLGridFile.SelectedIndex = 0;
                }
            }
            #endregion
		}

		/// <summary>
		/// Same file scan as InitPane, for the height grid combo. The height model is selected
		/// before that list is filled, so on a first run the Grid branch of
		/// cBHeightFix_SelectedIndexChanged finds no files and the file is chosen here afterwards.
		/// Assigning Text or SelectedIndex raises cBHFixFile_SelectedIndexChanged only when the
		/// index changes.
		/// </summary>
		private void InitHFix()
		{
			cBHeightFix.Items.Clear();
			cBHeightFix.Items.Add(Resource.IDS_NONE);
			cBHeightFix.Items.Add(Resource.IDS_HFix_Pars);
			cBHeightFix.Items.Add(Resource.IDS_HFIX_TGO);
			cBHeightFix.Items.Add(Resource.IDS_HFix_Grid);
			cBHeightFix.Items.Add(Resource.IDS_HFIX_FREE);
			cBHeightFix.SelectedIndex = datumPar.HeightModel;

			DirectoryInfo di = new DirectoryInfo(SysPath);
			FileInfo[] files = di.GetFiles("*.zgf");
			FileInfo[] ggfiles=di.GetFiles( "*.ggf");
            FileInfo[] GeoTiles = di.GetFiles("*.bin");
            FileInfo[] Geotiles = di.GetFiles("*.grd");
			cBHFixFile.Items.Clear();
			cBHFixFile.Items.Add(Resource.IDS_NONE);
			foreach(FileInfo file in ggfiles)
			{
				cBHFixFile.Items.Add(file.Name);
			}
			foreach(FileInfo file in files)
			{
				cBHFixFile.Items.Add(file.Name);
			}
            foreach (FileInfo file in GeoTiles)
            {
                cBHFixFile.Items.Add(file.Name);
            }
            foreach (FileInfo file in Geotiles)
            {
                cBHFixFile.Items.Add(file.Name);
            }
			if(cBHFixFile.Items.Count>0)
			{
				if(datumPar.HGridFile!="")
				{
					this.cBHFixFile.Text=datumPar.HGridFile;
				}
				else
				{
					this.cBHFixFile.SelectedIndex=0;
				}
			}
		}
		/// <summary>
		/// Item positions must match HFixEnum. The handler raised by the assignment does nothing
		/// unless cBHeightFix already shows HFix, so on a first InitControl run the rows are built
		/// later, when InitHFix selects the height model.
		/// </summary>
		private void InitHFixCalus()
		{
			cBHCaluse.Items.Clear();
			cBHCaluse.Items.Add(Resource.IDS_NONE);
			cBHCaluse.Items.Add(Resource.IDS_HFIX_CONSTANT);
			cBHCaluse.Items.Add(Resource.IDS_HFIX_PANE);
			cBHCaluse.Items.Add(Resource.IDS_HFIX_CURVE);
			cBHCaluse.Items.Add(Resource.IDS_HFIX_CURVELine);
            cBHCaluse.SelectedIndex = datumPar.HFixModel;
		}

		private void CBProjectionListUpdate_()
		{
			switch(cBProjection.SelectedIndex)
			{
				case	(int)Coord.ProjectionEnum.Guas3:
					listProjection.Items[0].SubItems[1].Text = datumPar.PPs.szLo;
							break;
				case	(int)Coord.ProjectionEnum.Guass6:
					listProjection.Items[0].SubItems[1].Text = datumPar.PPs.szLo;
							break;
				case	(int)Coord.ProjectionEnum.Guass_Userdefine:
					listProjection.Items[0].SubItems[1].Text = datumPar.PPs.szLo;
					listProjection.Items[1].SubItems[1].Text = datumPar.PPs.NF.ToString();
					listProjection.Items[2].SubItems[1].Text = datumPar.PPs.EF.ToString(); 
					listProjection.Items[3].SubItems[1].Text = datumPar.PPs.PH.ToString();
					listProjection.Items[4].SubItems[1].Text = datumPar.PPs.szBc;
					listProjection.Items[5].SubItems[1].Text = datumPar.PPs.Ko.ToString();
					break;
				case	(int)Coord.ProjectionEnum.Mecator:
					listProjection.Items[0].SubItems[1].Text = datumPar.PPs.szLo;
					listProjection.Items[1].SubItems[1].Text = datumPar.PPs.NF.ToString();
					listProjection.Items[2].SubItems[1].Text = datumPar.PPs.EF.ToString(); 
					listProjection.Items[3].SubItems[1].Text = datumPar.PPs.PH.ToString();
					listProjection.Items[4].SubItems[1].Text = datumPar.PPs.szBo;
					listProjection.Items[5].SubItems[1].Text = datumPar.PPs.Ko.ToString();
					break;
				case	(int)Coord.ProjectionEnum.UTM:
					listProjection.Items[0].SubItems[1].Text = datumPar.PPs.szLo;
					listProjection.Items[1].SubItems[1].Text = datumPar.PPs.NF.ToString();
					listProjection.Items[2].SubItems[1].Text = datumPar.PPs.EF.ToString(); 
					listProjection.Items[3].SubItems[1].Text = datumPar.PPs.szBc;
					listProjection.Items[4].SubItems[1].Text = datumPar.PPs.Ko.ToString();
					break;
				case	(int)Coord.ProjectionEnum.TM_South:
					listProjection.Items[0].SubItems[1].Text = datumPar.PPs.szLo;
					listProjection.Items[1].SubItems[1].Text = datumPar.PPs.NF.ToString();
					listProjection.Items[2].SubItems[1].Text = datumPar.PPs.EF.ToString(); 
					listProjection.Items[3].SubItems[1].Text = datumPar.PPs.szBc;
					listProjection.Items[4].SubItems[1].Text = datumPar.PPs.Ko.ToString();
					break;
                case (int)Coord.ProjectionEnum.Lambert_1CCP:
					listProjection.Items[0].SubItems[1].Text = datumPar.PPs.szLo;
					listProjection.Items[1].SubItems[1].Text = datumPar.PPs.NF.ToString();
					listProjection.Items[2].SubItems[1].Text = datumPar.PPs.EF.ToString(); 
					listProjection.Items[3].SubItems[1].Text = datumPar.PPs.szBo;
					listProjection.Items[4].SubItems[1].Text = datumPar.PPs.Ko.ToString();
					break;
				case	(int)Coord.ProjectionEnum.Lambert_2CCP:
					listProjection.Items[0].SubItems[1].Text = datumPar.PPs.szLo;
					listProjection.Items[1].SubItems[1].Text = datumPar.PPs.NF.ToString();
					listProjection.Items[2].SubItems[1].Text = datumPar.PPs.EF.ToString(); 
					listProjection.Items[3].SubItems[1].Text = datumPar.PPs.szBo;
					listProjection.Items[4].SubItems[1].Text = datumPar.PPs.szB1;
					listProjection.Items[5].SubItems[1].Text = datumPar.PPs.szB2;
					listProjection.Items[6].SubItems[1].Text = datumPar.PPs.Ko.ToString();
					break;
				case	(int)Coord.ProjectionEnum.Oblique_Stereo:
					listProjection.Items[0].SubItems[1].Text = datumPar.PPs.szLo;
					listProjection.Items[1].SubItems[1].Text = datumPar.PPs.NF.ToString();
					listProjection.Items[2].SubItems[1].Text = datumPar.PPs.EF.ToString(); 
					listProjection.Items[3].SubItems[1].Text = datumPar.PPs.szBo;
					listProjection.Items[4].SubItems[1].Text = datumPar.PPs.Ko.ToString();
					break;
			}
		}
	
		/// <summary>
		/// Rebinds the conversion editors to the current datumPar objects without committing or
		/// hiding them first. ShowDatum relies on it because the convert handler does not run when
		/// the loaded model equals the one already selected.
		/// </summary>
		private void cBConvertListUpdate()
		{
			switch(cBConvert.SelectedIndex)
			{
				case	(int)Coord.ConvertEnum.None:
						break;
				case	(int)Coord.ConvertEnum.Bursa:
				case	(int)Coord.ConvertEnum.Onetouch:
				case	(int)Coord.ConvertEnum.Modensky:
					    ctl7ParaEditor1.Visible = true;
					    ctl7ParaEditor1.SPs = datumPar.SPs;
					    ctl7ParaEditor1.Show2UI(false);
					    break;
				case	(int)Coord.ConvertEnum.Modenskyten:
                        ctl7ParaEditor1.Visible = true;
                        ctl7ParaEditor1.SPs = datumPar.SPs;
				        ctl7ParaEditor1.Show2UI(true);
					    break;
				case	(int)Coord.ConvertEnum.PolynomialRegression:
					    ctlParaPolyRegressionEditor1.PolyRegression = datumPar.PolyRegression;
					    ctlParaPolyRegressionEditor1.Show2UI();
					    break;
			}
		}

		
		/// <summary>
		/// Hides every pane widget, then rewrites the value column by row position from datumPar
		/// and shows the widgets for the selected model. It assumes cBPane_SelectedIndexChanged
		/// built the rows for the same model: Four needs four rows, and TGO and FreeSurvey need
		/// six. The Grid case only shows the list and file combo, because the header comes from the
		/// file handler.
		/// </summary>
		private void cBPaneListUpdate()
		{
			listXYGrid.Visible=false;
            ctlParaPolyFitEditor1.Visible = false;
			labelPane.Visible=false;
			cBXYGridFile.Visible=false;

			switch(cBPane.SelectedIndex)
			{
				case	(int)Coord.PaneEnum.None:
						break;
				case	(int)Coord.PaneEnum.Four:
						listXYGrid.Items[0].SubItems[1].Text = datumPar.FPs.DX.ToString();
						listXYGrid.Items[1].SubItems[1].Text = datumPar.FPs.DY.ToString();
						listXYGrid.Items[2].SubItems[1].Text = datumPar.FPs.szT;
						listXYGrid.Items[3].SubItems[1].Text = datumPar.FPs.K.ToString();
						listXYGrid.Visible=true;
						break;
				case	(int)Coord.PaneEnum.TGO:
						listXYGrid.Items[0].SubItems[1].Text = datumPar.TFPs.DX.ToString();
						listXYGrid.Items[1].SubItems[1].Text = datumPar.TFPs.DY.ToString();
						listXYGrid.Items[2].SubItems[1].Text = datumPar.TFPs.szT;
						listXYGrid.Items[3].SubItems[1].Text = datumPar.TFPs.K.ToString();
						listXYGrid.Items[4].SubItems[1].Text = datumPar.TFPs.X0.ToString();
						listXYGrid.Items[5].SubItems[1].Text = datumPar.TFPs.Y0.ToString();
						listXYGrid.Visible=true;
						break;
				case	(int)Coord.PaneEnum.Grid:
						listXYGrid.Visible=true;
						labelPane.Visible = true;
						cBXYGridFile.Visible=true;
						break;
				case	(int)Coord.PaneEnum.FreeSurvey:
						listXYGrid.Items[0].SubItems[1].Text = datumPar.FFPs.DX.ToString();
						listXYGrid.Items[1].SubItems[1].Text = datumPar.FFPs.DY.ToString();
						listXYGrid.Items[2].SubItems[1].Text = datumPar.FFPs.szT;
						listXYGrid.Items[3].SubItems[1].Text = datumPar.FFPs.K.ToString();
						listXYGrid.Items[4].SubItems[1].Text = datumPar.FFPs.X0.ToString();
						listXYGrid.Items[5].SubItems[1].Text = datumPar.FFPs.Y0.ToString();
						listXYGrid.Visible=true;
						break;
				case	(int)Coord.PaneEnum.PolynomialFitting:
                    ctlParaPolyFitEditor1.PolyFit = datumPar.PolyFit;
                    ctlParaPolyFitEditor1.Show2UI();
					ctlParaPolyFitEditor1.Visible = true;
					break;
			}
		}

		/// <summary>
		/// Rewrites HPs values into listHFix by row position, following the row orders built in
		/// cBHCaluse_SelectedIndexChanged, where A, B and C are the first three rows of every
		/// multi-term model. An empty list returns early, and any other exception is swallowed.
		/// </summary>
		private void cBHCaluseListUpdate()
		{
			try{
				if(cBHeightFix.SelectedIndex == (int)Coord.HighEnum.HFix)
				{
					switch(cBHCaluse.SelectedIndex)
					{
						case	(int)Coord.HFixEnum.None:
								break;
						case	(int)Coord.HFixEnum.Constant:
								if(listHFix.Items.Count <= 0)
									return ;
								listHFix.Items[0].SubItems[1].Text = datumPar.HPs.A.ToString();
								break;						
						case	(int)Coord.HFixEnum.Pane:
								if(listHFix.Items.Count <= 0)
									return ;
								listHFix.Items[0].SubItems[1].Text = datumPar.HPs.A.ToString();
								listHFix.Items[1].SubItems[1].Text = datumPar.HPs.B.ToString();
								listHFix.Items[2].SubItems[1].Text = datumPar.HPs.C.ToString();
								break;
						case	(int)Coord.HFixEnum.Curve:
								if(listHFix.Items.Count <= 0)
									return ;
								listHFix.Items[0].SubItems[1].Text = datumPar.HPs.A.ToString();
								listHFix.Items[1].SubItems[1].Text = datumPar.HPs.B.ToString();
								listHFix.Items[2].SubItems[1].Text = datumPar.HPs.C.ToString();
								listHFix.Items[3].SubItems[1].Text = datumPar.HPs.D.ToString();
								listHFix.Items[4].SubItems[1].Text = datumPar.HPs.E.ToString();
								listHFix.Items[5].SubItems[1].Text = datumPar.HPs.F.ToString();
								break;
						case	(int)Coord.HFixEnum.CurveLine:
								if(listHFix.Items.Count <= 0)
									return ;
								listHFix.Items[0].SubItems[1].Text = datumPar.HPs.A.ToString();
								listHFix.Items[1].SubItems[1].Text = datumPar.HPs.B.ToString();
								listHFix.Items[2].SubItems[1].Text = datumPar.HPs.C.ToString();
								break;
					}
				}
			}
			catch
			{}
		}

		#endregion UI event

		/// <summary>
		/// Copies the XY grid header from datumPar.pXYGrid into rows 0–8, in the order built by the
		/// Grid case of cBPane_SelectedIndexChanged. With fewer than nine rows the indexer throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void ShowXYGridHead()
		{
			listXYGrid.Items[0].SubItems[1].Text = datumPar.pXYGrid.Name;
			listXYGrid.Items[1].SubItems[1].Text = datumPar.pXYGrid.GLAMN.ToString();
			listXYGrid.Items[2].SubItems[1].Text = datumPar.pXYGrid.GLAMX.ToString();
			listXYGrid.Items[3].SubItems[1].Text = datumPar.pXYGrid.GLOMN.ToString();
			listXYGrid.Items[4].SubItems[1].Text = datumPar.pXYGrid.GLOMX.ToString();
			listXYGrid.Items[5].SubItems[1].Text = datumPar.pXYGrid.DLA.ToString();
			listXYGrid.Items[6].SubItems[1].Text = datumPar.pXYGrid.DLO.ToString();
			listXYGrid.Items[7].SubItems[1].Text = datumPar.pXYGrid.NLA.ToString();
			listXYGrid.Items[8].SubItems[1].Text = datumPar.pXYGrid.NLO.ToString();
			listXYGrid.Refresh();
		}

		/// <summary>
		/// Copies the height grid header into rows 0–8, in the order built by the Grid case of
		/// cBHeightFix_SelectedIndexChanged. The bounds and spacings use the string forms held in
		/// pHFixGrid, and the two counts are formatted here.
		/// </summary>
		private void ShowHGridHead()
		{
			listHFix.Items[0].SubItems[1].Text = datumPar.pHFixGrid.Name;
			listHFix.Items[1].SubItems[1].Text = datumPar.pHFixGrid.szGLAMN;
			listHFix.Items[2].SubItems[1].Text = datumPar.pHFixGrid.szGLAMX;
			listHFix.Items[3].SubItems[1].Text = datumPar.pHFixGrid.szGLOMN;
			listHFix.Items[4].SubItems[1].Text = datumPar.pHFixGrid.szGLOMX;
			//added 2011-16-09
			listHFix.Items[5].SubItems[1].Text = datumPar.pHFixGrid.szDLA;
			listHFix.Items[6].SubItems[1].Text = datumPar.pHFixGrid.szDLO;
			listHFix.Items[7].SubItems[1].Text = datumPar.pHFixGrid.NLA.ToString();
			listHFix.Items[8].SubItems[1].Text = datumPar.pHFixGrid.NLO.ToString();
			listHFix.Refresh();
		}

        #region Methos

        /// <summary>
        /// Loads the datum named by the clicked menu item's text, writing the name field directly.
        /// On a successful read it shows the datum and raises OnLoadNewFile; a failed read shows
        /// nothing.
        /// </summary>
        private void datumNamemi_Click(object sender, EventArgs e)
        {
            m_szDatumName = (sender as MenuItem).Text;
            bool bdat = ReadDatum(m_szDatumName);
            if (bdat)
            {
                ShowDatum();
                IsSaved = false;
                if (OnLoadNewFile != null)
                {
                    OnLoadNewFile(sender, e);
                }
            }
        }


        private void cBDatumNames_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Stores whichever entry is selected; EnterValue rereads the combo text before any save.
        /// </summary>
        private void cBXYGridFile2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cBXYGridFile2.SelectedIndex != -1)
            {
                datumPar.XYGridFile2 = cBXYGridFile2.SelectedItem.ToString();
                IsSaved = false;
            }
        }

        /// <summary>
        /// The three radio handlers share this body and read all four radios instead of the sender,
        /// so the result is the same whichever radio raised the event; that is why wiring rbunknow
        /// to rbmorph_CheckedChanged in InitializeComponent works. When the choice moves, both the
        /// cleared and the newly checked radio raise CheckedChanged, and both compute the same
        /// value.
        /// </summary>
        private void rbexpand_CheckedChanged(object sender, EventArgs e)
        {
            if (rbexpand.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.expand;
            }
            else if (rbtranslation.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.translation;
            }
            else if (rbmorph.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.morph;
            }
            else if (rbunknow.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.unknow;
            }
        }

        /// <summary>
        /// Same body as rbexpand_CheckedChanged; it also serves rbunknow.
        /// </summary>
        private void rbmorph_CheckedChanged(object sender, EventArgs e)
        {
            if (rbexpand.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.expand;
            }
            else if (rbtranslation.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.translation;
            }
            else if (rbmorph.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.morph;
            }
            else if (rbunknow.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.unknow;
            }
        }

        /// <summary>
        /// Same body as rbexpand_CheckedChanged.
        /// </summary>
        private void rbtranslation_CheckedChanged(object sender, EventArgs e)
        {
            if (rbexpand.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.expand;
            }
            else if (rbtranslation.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.translation;
            }
            else if (rbmorph.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.morph;
            }
            else if (rbunknow.Checked == true)
            {
                datumPar.expandmethod = ExpandMethod.unknow;
            }
        }

        private void cbIsEncrypted_CheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stores the chosen B grid file name; EnterValue rereads the combo text when it collects
        /// the UI.
        /// </summary>
        private void cbBGridFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbBGridFile.SelectedIndex != -1)
            {
                datumPar.BGridFile = cbBGridFile.SelectedItem.ToString();
                IsSaved = false;
            }
        }

        /// <summary>
        /// Stores the chosen L grid file name; EnterValue rereads the combo text when it collects
        /// the UI.
        /// </summary>
        private void cbLGridFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbLGridFile.SelectedIndex != -1)
            {
                datumPar.LGridFile = cbLGridFile.SelectedItem.ToString();
                IsSaved = false;
            }
        }
        /// <summary>
        /// Loads the datum picked from the drop-down. The name goes into the name box and the name
        /// field, ReadDatum replaces datumPar, and on success ShowDatum refreshes the controls and
        /// OnLoadNewFile is raised. On failure datumPar is reset to a default object and a message
        /// is shown, while the controls keep showing the previous datum.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.tbDatumNames.Text = comboBox1.Text;
            m_szDatumName = this.tbDatumNames.Text;
            bool bdat = this.ReadDatum(m_szDatumName);
            if (bdat)
            {
                this.ShowDatum();
                IsSaved = false;
                if (OnLoadNewFile != null)
                {
                    OnLoadNewFile(sender, e);
                }

            }
            else
            {
                datumPar = new QUADATIADatumPar();
                System.Windows.Forms.MessageBox.Show(Resource.strFailed2Read);
            }
        }

        /// <summary>
        /// Lets the user pick any .dam file, starting in GeoPath, and loads it into a new datumPar;
        /// DatumName becomes the file name without extension. The file itself is not copied, so a
        /// later save writes GeoPath\&lt;name&gt;.dam even when the chosen file lies elsewhere.
        /// Read errors are swallowed and leave the previous datum in place.
        /// </summary>
        private void btAddPredefined_Click(object sender, EventArgs e)
        {
            OpenFileDialog myFileDialog = new OpenFileDialog();
            myFileDialog.Filter = "Parameter File(*.dam)|*.dam";
            myFileDialog.InitialDirectory = this.GeoPath;          
            if (myFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (myFileDialog.FileName != "")
                {
                    try
                    {
                        bool bdat = false;
                        string strFileName = myFileDialog.FileName;
                        datumPar = DatumReader.ReadDatumPar(strFileName, ref bdat, this.GeoPath);
                        DatumName = Path.GetFileNameWithoutExtension(strFileName);
                        IsSaved = false;
                        this.ShowDatum();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer components container; the base class then disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer-generated layout. It creates the controls, applies sizes and texts from the
        /// resource file, and wires the handlers used above, including every combo and list
        /// SelectedIndexChanged handler and rbunknow's CheckedChanged to rbmorph_CheckedChanged.
        /// The tab order is ellipsoids, projection, conversion, pane, height, extra grids and
        /// expert settings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoordSetCE));
            this.tabCtrlPar = new System.Windows.Forms.TabControl();
            this.tabEllips = new System.Windows.Forms.TabPage();
            this.textDF = new System.Windows.Forms.TextBox();
            this.textDA = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cBDEllipse = new System.Windows.Forms.ComboBox();
            this.textSF = new System.Windows.Forms.TextBox();
            this.textSA = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cBSEllipse = new System.Windows.Forms.ComboBox();
            this.tabProj = new System.Windows.Forms.TabPage();
            this.cbTrueOrFlase = new System.Windows.Forms.ComboBox();
            this.textInput = new System.Windows.Forms.TextBox();
            this.listProjection = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnInfo = new System.Windows.Forms.ColumnHeader();
            this.cBProjection = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabConvert = new System.Windows.Forms.TabPage();
            this.cBConvert = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.ctl7ParaEditor1 = new ctl7ParaEditor();
            this.ctlParaPolyRegressionEditor1 = new ctlParaPolyRegressionEditor();
            this.tabPane = new System.Windows.Forms.TabPage();
            this.textPInput = new System.Windows.Forms.TextBox();
            this.cBPane = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.ctlParaPolyFitEditor1 = new ctlParaPolyFitEditor();
            this.listXYGrid = new System.Windows.Forms.ListView();
            this.cHName = new System.Windows.Forms.ColumnHeader();
            this.cHData = new System.Windows.Forms.ColumnHeader();
            this.cBXYGridFile = new System.Windows.Forms.ComboBox();
            this.labelPane = new System.Windows.Forms.Label();
            this.tabHFix = new System.Windows.Forms.TabPage();
            this.textHInput = new System.Windows.Forms.TextBox();
            this.listHFix = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.cBHeightFix = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cBHFixFile = new System.Windows.Forms.ComboBox();
            this.cBHCaluse = new System.Windows.Forms.ComboBox();
            this.labelHModel = new System.Windows.Forms.Label();
            this.tabPane2 = new System.Windows.Forms.TabPage();
            this.cbLGridFile = new System.Windows.Forms.ComboBox();
            this.cbBGridFile = new System.Windows.Forms.ComboBox();
            this.cBXYGridFile2 = new System.Windows.Forms.ComboBox();
            this.cbIsenableLGrid = new System.Windows.Forms.CheckBox();
            this.cbIsenableBGrid = new System.Windows.Forms.CheckBox();
            this.cbIsenable2ndXYGrid = new System.Windows.Forms.CheckBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rbIsUseFullFormula = new System.Windows.Forms.RadioButton();
            this.rbIsUseSimpleFormula = new System.Windows.Forms.RadioButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rbunknow = new System.Windows.Forms.RadioButton();
            this.rbmorph = new System.Windows.Forms.RadioButton();
            this.rbtranslation = new System.Windows.Forms.RadioButton();
            this.rbexpand = new System.Windows.Forms.RadioButton();
            this.cbIsHdpowerProcessingmode = new System.Windows.Forms.CheckBox();
            this.cbIsEncrypted = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbIsUse1fFormula = new System.Windows.Forms.RadioButton();
            this.rbIsUseabFormula = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbDatumNames = new System.Windows.Forms.TextBox();
            this.btAddPredefined = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabCtrlPar.SuspendLayout();
            this.tabEllips.SuspendLayout();
            this.tabProj.SuspendLayout();
            this.tabConvert.SuspendLayout();
            this.tabPane.SuspendLayout();
            this.tabHFix.SuspendLayout();
            this.tabPane2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrlPar
            // 
            this.tabCtrlPar.Controls.Add(this.tabEllips);
            this.tabCtrlPar.Controls.Add(this.tabProj);
            this.tabCtrlPar.Controls.Add(this.tabConvert);
            this.tabCtrlPar.Controls.Add(this.tabPane);
            this.tabCtrlPar.Controls.Add(this.tabHFix);
            this.tabCtrlPar.Controls.Add(this.tabPane2);
            this.tabCtrlPar.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.tabCtrlPar, "tabCtrlPar");
            this.tabCtrlPar.Name = "tabCtrlPar";
            this.tabCtrlPar.SelectedIndex = 0;
            this.tabCtrlPar.TabStop = false;
            this.tabCtrlPar.SelectedIndexChanged += new System.EventHandler(this.tabCtrlPar_SelectedIndexChanged);
            // 
            // tabEllips
            // 
            this.tabEllips.Controls.Add(this.textDF);
            this.tabEllips.Controls.Add(this.textDA);
            this.tabEllips.Controls.Add(this.label4);
            this.tabEllips.Controls.Add(this.label5);
            this.tabEllips.Controls.Add(this.label6);
            this.tabEllips.Controls.Add(this.cBDEllipse);
            this.tabEllips.Controls.Add(this.textSF);
            this.tabEllips.Controls.Add(this.textSA);
            this.tabEllips.Controls.Add(this.label3);
            this.tabEllips.Controls.Add(this.label2);
            this.tabEllips.Controls.Add(this.label1);
            this.tabEllips.Controls.Add(this.cBSEllipse);
            resources.ApplyResources(this.tabEllips, "tabEllips");
            this.tabEllips.Name = "tabEllips";
            this.tabEllips.UseVisualStyleBackColor = true;
            // 
            // textDF
            // 
            resources.ApplyResources(this.textDF, "textDF");
            this.textDF.Name = "textDF";
            this.textDF.ReadOnly = true;
            // 
            // textDA
            // 
            resources.ApplyResources(this.textDA, "textDA");
            this.textDA.Name = "textDA";
            this.textDA.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cBDEllipse
            // 
            resources.ApplyResources(this.cBDEllipse, "cBDEllipse");
            this.cBDEllipse.Name = "cBDEllipse";
            this.cBDEllipse.SelectedIndexChanged += new System.EventHandler(this.cBDEllipse_SelectedIndexChanged);
            // 
            // textSF
            // 
            resources.ApplyResources(this.textSF, "textSF");
            this.textSF.Name = "textSF";
            this.textSF.ReadOnly = true;
            // 
            // textSA
            // 
            resources.ApplyResources(this.textSA, "textSA");
            this.textSA.Name = "textSA";
            this.textSA.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cBSEllipse
            // 
            resources.ApplyResources(this.cBSEllipse, "cBSEllipse");
            this.cBSEllipse.Name = "cBSEllipse";
            this.cBSEllipse.SelectedIndexChanged += new System.EventHandler(this.cBSEllipse_SelectedIndexChanged);
            // 
            // tabProj
            // 
            this.tabProj.Controls.Add(this.cbTrueOrFlase);
            this.tabProj.Controls.Add(this.textInput);
            this.tabProj.Controls.Add(this.listProjection);
            this.tabProj.Controls.Add(this.cBProjection);
            this.tabProj.Controls.Add(this.label7);
            resources.ApplyResources(this.tabProj, "tabProj");
            this.tabProj.Name = "tabProj";
            this.tabProj.UseVisualStyleBackColor = true;
            // 
            // cbTrueOrFlase
            // 
            resources.ApplyResources(this.cbTrueOrFlase, "cbTrueOrFlase");
            this.cbTrueOrFlase.Items.AddRange(new object[] {
            resources.GetString("cbTrueOrFlase.Items"),
            resources.GetString("cbTrueOrFlase.Items1")});
            this.cbTrueOrFlase.Name = "cbTrueOrFlase";
            // 
            // textInput
            // 
            this.textInput.BackColor = System.Drawing.Color.LightBlue;
            this.textInput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textInput, "textInput");
            this.textInput.Name = "textInput";
            // 
            // listProjection
            // 
            resources.ApplyResources(this.listProjection, "listProjection");
            this.listProjection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnInfo});
            this.listProjection.FullRowSelect = true;
            this.listProjection.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listProjection.Name = "listProjection";
            this.listProjection.UseCompatibleStateImageBehavior = false;
            this.listProjection.View = System.Windows.Forms.View.Details;
            this.listProjection.SelectedIndexChanged += new System.EventHandler(this.listProjection_SelectedIndexChanged);
            // 
            // columnName
            // 
            resources.ApplyResources(this.columnName, "columnName");
            // 
            // columnInfo
            // 
            resources.ApplyResources(this.columnInfo, "columnInfo");
            // 
            // cBProjection
            // 
            resources.ApplyResources(this.cBProjection, "cBProjection");
            this.cBProjection.Name = "cBProjection";
            this.cBProjection.SelectedIndexChanged += new System.EventHandler(this.cBProjection_SelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // tabConvert
            // 
            this.tabConvert.Controls.Add(this.cBConvert);
            this.tabConvert.Controls.Add(this.label16);
            this.tabConvert.Controls.Add(this.ctl7ParaEditor1);
            this.tabConvert.Controls.Add(this.ctlParaPolyRegressionEditor1);
            resources.ApplyResources(this.tabConvert, "tabConvert");
            this.tabConvert.Name = "tabConvert";
            this.tabConvert.UseVisualStyleBackColor = true;
            // 
            // cBConvert
            // 
            resources.ApplyResources(this.cBConvert, "cBConvert");
            this.cBConvert.Name = "cBConvert";
            this.cBConvert.SelectedIndexChanged += new System.EventHandler(this.cBConvert_SelectedIndexChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // ctl7ParaEditor1
            // 
            resources.ApplyResources(this.ctl7ParaEditor1, "ctl7ParaEditor1");
            this.ctl7ParaEditor1.Name = "ctl7ParaEditor1";
            // 
            // ctlParaPolyRegressionEditor1
            // 
            resources.ApplyResources(this.ctlParaPolyRegressionEditor1, "ctlParaPolyRegressionEditor1");
            this.ctlParaPolyRegressionEditor1.Name = "ctlParaPolyRegressionEditor1";
            // 
            // tabPane
            // 
            this.tabPane.Controls.Add(this.textPInput);
            this.tabPane.Controls.Add(this.cBPane);
            this.tabPane.Controls.Add(this.label28);
            this.tabPane.Controls.Add(this.ctlParaPolyFitEditor1);
            this.tabPane.Controls.Add(this.listXYGrid);
            this.tabPane.Controls.Add(this.cBXYGridFile);
            this.tabPane.Controls.Add(this.labelPane);
            resources.ApplyResources(this.tabPane, "tabPane");
            this.tabPane.Name = "tabPane";
            this.tabPane.UseVisualStyleBackColor = true;
            // 
            // textPInput
            // 
            this.textPInput.BackColor = System.Drawing.Color.LightBlue;
            this.textPInput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textPInput, "textPInput");
            this.textPInput.Name = "textPInput";
            // 
            // cBPane
            // 
            resources.ApplyResources(this.cBPane, "cBPane");
            this.cBPane.Name = "cBPane";
            this.cBPane.SelectedIndexChanged += new System.EventHandler(this.cBPane_SelectedIndexChanged);
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // ctlParaPolyFitEditor1
            // 
            resources.ApplyResources(this.ctlParaPolyFitEditor1, "ctlParaPolyFitEditor1");
            this.ctlParaPolyFitEditor1.Name = "ctlParaPolyFitEditor1";
            // 
            // listXYGrid
            // 
            resources.ApplyResources(this.listXYGrid, "listXYGrid");
            this.listXYGrid.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cHName,
            this.cHData});
            this.listXYGrid.FullRowSelect = true;
            this.listXYGrid.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listXYGrid.Name = "listXYGrid";
            this.listXYGrid.UseCompatibleStateImageBehavior = false;
            this.listXYGrid.View = System.Windows.Forms.View.Details;
            this.listXYGrid.SelectedIndexChanged += new System.EventHandler(this.listXYGrid_SelectedIndexChanged);
            // 
            // cHName
            // 
            resources.ApplyResources(this.cHName, "cHName");
            // 
            // cHData
            // 
            resources.ApplyResources(this.cHData, "cHData");
            // 
            // cBXYGridFile
            // 
            resources.ApplyResources(this.cBXYGridFile, "cBXYGridFile");
            this.cBXYGridFile.Name = "cBXYGridFile";
            this.cBXYGridFile.SelectedIndexChanged += new System.EventHandler(this.cBXYGridFile_SelectedIndexChanged);
            // 
            // labelPane
            // 
            resources.ApplyResources(this.labelPane, "labelPane");
            this.labelPane.Name = "labelPane";
            // 
            // tabHFix
            // 
            this.tabHFix.Controls.Add(this.textHInput);
            this.tabHFix.Controls.Add(this.listHFix);
            this.tabHFix.Controls.Add(this.cBHeightFix);
            this.tabHFix.Controls.Add(this.label9);
            this.tabHFix.Controls.Add(this.cBHFixFile);
            this.tabHFix.Controls.Add(this.cBHCaluse);
            this.tabHFix.Controls.Add(this.labelHModel);
            resources.ApplyResources(this.tabHFix, "tabHFix");
            this.tabHFix.Name = "tabHFix";
            this.tabHFix.UseVisualStyleBackColor = true;
            // 
            // textHInput
            // 
            this.textHInput.BackColor = System.Drawing.Color.LightBlue;
            this.textHInput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textHInput, "textHInput");
            this.textHInput.Name = "textHInput";
            // 
            // listHFix
            // 
            resources.ApplyResources(this.listHFix, "listHFix");
            this.listHFix.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listHFix.FullRowSelect = true;
            this.listHFix.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listHFix.Name = "listHFix";
            this.listHFix.UseCompatibleStateImageBehavior = false;
            this.listHFix.View = System.Windows.Forms.View.Details;
            this.listHFix.SelectedIndexChanged += new System.EventHandler(this.listHFix_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // cBHeightFix
            // 
            resources.ApplyResources(this.cBHeightFix, "cBHeightFix");
            this.cBHeightFix.Name = "cBHeightFix";
            this.cBHeightFix.SelectedIndexChanged += new System.EventHandler(this.cBHeightFix_SelectedIndexChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // cBHFixFile
            // 
            resources.ApplyResources(this.cBHFixFile, "cBHFixFile");
            this.cBHFixFile.Name = "cBHFixFile";
            this.cBHFixFile.SelectedIndexChanged += new System.EventHandler(this.cBHFixFile_SelectedIndexChanged);
            // 
            // cBHCaluse
            // 
            resources.ApplyResources(this.cBHCaluse, "cBHCaluse");
            this.cBHCaluse.Name = "cBHCaluse";
            this.cBHCaluse.SelectedIndexChanged += new System.EventHandler(this.cBHCaluse_SelectedIndexChanged);
            // 
            // labelHModel
            // 
            resources.ApplyResources(this.labelHModel, "labelHModel");
            this.labelHModel.Name = "labelHModel";
            // 
            // tabPane2
            // 
            this.tabPane2.Controls.Add(this.cbLGridFile);
            this.tabPane2.Controls.Add(this.cbBGridFile);
            this.tabPane2.Controls.Add(this.cBXYGridFile2);
            this.tabPane2.Controls.Add(this.cbIsenableLGrid);
            this.tabPane2.Controls.Add(this.cbIsenableBGrid);
            this.tabPane2.Controls.Add(this.cbIsenable2ndXYGrid);
            resources.ApplyResources(this.tabPane2, "tabPane2");
            this.tabPane2.Name = "tabPane2";
            this.tabPane2.UseVisualStyleBackColor = true;
            // 
            // cbLGridFile
            // 
            resources.ApplyResources(this.cbLGridFile, "cbLGridFile");
            this.cbLGridFile.Name = "cbLGridFile";
            this.cbLGridFile.SelectedIndexChanged += new System.EventHandler(this.cbLGridFile_SelectedIndexChanged);
            // 
            // cbBGridFile
            // 
            resources.ApplyResources(this.cbBGridFile, "cbBGridFile");
            this.cbBGridFile.Name = "cbBGridFile";
            this.cbBGridFile.SelectedIndexChanged += new System.EventHandler(this.cbBGridFile_SelectedIndexChanged);
            // 
            // cBXYGridFile2
            // 
            resources.ApplyResources(this.cBXYGridFile2, "cBXYGridFile2");
            this.cBXYGridFile2.Name = "cBXYGridFile2";
            this.cBXYGridFile2.SelectedIndexChanged += new System.EventHandler(this.cBXYGridFile2_SelectedIndexChanged);
            // 
            // cbIsenableLGrid
            // 
            resources.ApplyResources(this.cbIsenableLGrid, "cbIsenableLGrid");
            this.cbIsenableLGrid.Name = "cbIsenableLGrid";
            // 
            // cbIsenableBGrid
            // 
            resources.ApplyResources(this.cbIsenableBGrid, "cbIsenableBGrid");
            this.cbIsenableBGrid.Name = "cbIsenableBGrid";
            // 
            // cbIsenable2ndXYGrid
            // 
            resources.ApplyResources(this.cbIsenable2ndXYGrid, "cbIsenable2ndXYGrid");
            this.cbIsenable2ndXYGrid.Name = "cbIsenable2ndXYGrid";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel4);
            this.tabPage1.Controls.Add(this.panel5);
            this.tabPage1.Controls.Add(this.cbIsHdpowerProcessingmode);
            this.tabPage1.Controls.Add(this.cbIsEncrypted);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.label8);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rbIsUseFullFormula);
            this.panel4.Controls.Add(this.rbIsUseSimpleFormula);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // rbIsUseFullFormula
            // 
            resources.ApplyResources(this.rbIsUseFullFormula, "rbIsUseFullFormula");
            this.rbIsUseFullFormula.Name = "rbIsUseFullFormula";
            // 
            // rbIsUseSimpleFormula
            // 
            this.rbIsUseSimpleFormula.Checked = true;
            resources.ApplyResources(this.rbIsUseSimpleFormula, "rbIsUseSimpleFormula");
            this.rbIsUseSimpleFormula.Name = "rbIsUseSimpleFormula";
            this.rbIsUseSimpleFormula.TabStop = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rbunknow);
            this.panel5.Controls.Add(this.rbmorph);
            this.panel5.Controls.Add(this.rbtranslation);
            this.panel5.Controls.Add(this.rbexpand);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // rbunknow
            // 
            this.rbunknow.Checked = true;
            resources.ApplyResources(this.rbunknow, "rbunknow");
            this.rbunknow.Name = "rbunknow";
            this.rbunknow.TabStop = true;
            this.rbunknow.CheckedChanged += new System.EventHandler(this.rbmorph_CheckedChanged);
            // 
            // rbmorph
            // 
            resources.ApplyResources(this.rbmorph, "rbmorph");
            this.rbmorph.Name = "rbmorph";
            this.rbmorph.CheckedChanged += new System.EventHandler(this.rbmorph_CheckedChanged);
            // 
            // rbtranslation
            // 
            resources.ApplyResources(this.rbtranslation, "rbtranslation");
            this.rbtranslation.Name = "rbtranslation";
            this.rbtranslation.CheckedChanged += new System.EventHandler(this.rbtranslation_CheckedChanged);
            // 
            // rbexpand
            // 
            resources.ApplyResources(this.rbexpand, "rbexpand");
            this.rbexpand.Name = "rbexpand";
            this.rbexpand.CheckedChanged += new System.EventHandler(this.rbexpand_CheckedChanged);
            // 
            // cbIsHdpowerProcessingmode
            // 
            resources.ApplyResources(this.cbIsHdpowerProcessingmode, "cbIsHdpowerProcessingmode");
            this.cbIsHdpowerProcessingmode.Name = "cbIsHdpowerProcessingmode";
            // 
            // cbIsEncrypted
            // 
            resources.ApplyResources(this.cbIsEncrypted, "cbIsEncrypted");
            this.cbIsEncrypted.Name = "cbIsEncrypted";
            this.cbIsEncrypted.CheckStateChanged += new System.EventHandler(this.cbIsEncrypted_CheckStateChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbIsUse1fFormula);
            this.panel3.Controls.Add(this.rbIsUseabFormula);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // rbIsUse1fFormula
            // 
            this.rbIsUse1fFormula.Checked = true;
            resources.ApplyResources(this.rbIsUse1fFormula, "rbIsUse1fFormula");
            this.rbIsUse1fFormula.Name = "rbIsUse1fFormula";
            this.rbIsUse1fFormula.TabStop = true;
            // 
            // rbIsUseabFormula
            // 
            resources.ApplyResources(this.rbIsUseabFormula, "rbIsUseabFormula");
            this.rbIsUseabFormula.Name = "rbIsUseabFormula";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbDatumNames);
            this.panel1.Controls.Add(this.btAddPredefined);
            this.panel1.Controls.Add(this.buttonSave);
            this.panel1.Controls.Add(this.comboBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tbDatumNames
            // 
            resources.ApplyResources(this.tbDatumNames, "tbDatumNames");
            this.tbDatumNames.Name = "tbDatumNames";
            this.tbDatumNames.TextChanged += new System.EventHandler(this.cBDatumNames_TextChanged);
            // 
            // btAddPredefined
            // 
            resources.ApplyResources(this.btAddPredefined, "btAddPredefined");
            this.btAddPredefined.Name = "btAddPredefined";
            this.btAddPredefined.Click += new System.EventHandler(this.btAddPredefined_Click);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.DropDownHeight = 300;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabCtrlPar);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // CoordSetCE
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "CoordSetCE";
            this.tabCtrlPar.ResumeLayout(false);
            this.tabEllips.ResumeLayout(false);
            this.tabEllips.PerformLayout();
            this.tabProj.ResumeLayout(false);
            this.tabProj.PerformLayout();
            this.tabConvert.ResumeLayout(false);
            this.tabPane.ResumeLayout(false);
            this.tabPane.PerformLayout();
            this.tabHFix.ResumeLayout(false);
            this.tabHFix.PerformLayout();
            this.tabPane2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

	}
}
