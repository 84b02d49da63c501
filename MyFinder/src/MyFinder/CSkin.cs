/*
 * Holds the appearance settings of the main window: a back colour, a background image file name
 * and a border or flat style for each area, plus a few general colours. The constructor, and
 * SkinLoad for the built-in "Milk" name, fill them from SetDefault; SkinLoad for any other name
 * reads them from skins\<name>\<name>.xml under the application folder, and SkinSave writes them
 * back as type/value rows through a DataSet. SkinApplyControl walks a control tree and copies the
 * values onto controls, matching first by control name in SkinApplyByName and otherwise by class
 * name. Colours pass to and from text through Color2String and String2Color, and background images
 * are looked up in the images folder set by SkinLoad.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace MyFinder
{
	public class CSkin
	{
		public string skin = "milk";
		/// <summary>
		/// SkinLoad clears and rebuilds both paths: cheminSkin ends as the XML file path and
		/// cheminImage as the skin's images folder, which TestImage and the apply methods combine
		/// with each image name.
		/// </summary>
		public string cheminSkin = "";
		public string cheminImage = "";

        #region Personnalisation de la fenetre

        /// <summary>
        /// SetDefault replaces each of these values in the constructor, so the initialisers are not
        /// what a new instance shows; the key used for each value in the XML file is the field name
        /// spelled exactly as here.
        /// </summary>
        public Color toolbar_backcolor = Color.WhiteSmoke;
        public string toolbar_backgroundimage = "";

        public Color adressbar_backcolor = Color.WhiteSmoke;
        public string adressbar_backgroundimage = "";

        public Color menu_backcolor = Color.WhiteSmoke;
        public string menu_backgroudimage = "";

        public Color drivelist_backcolor = Color.WhiteSmoke;
        public string drivelist_backgroundimage = "";
        public BorderStyle drivelist_borderstyle = BorderStyle.FixedSingle;

        public Color filelist_backcolor = Color.WhiteSmoke;
        public string filelist_backgroundimage = "";
        public BorderStyle filelist_borderstyle = BorderStyle.FixedSingle;

        public Color actionbar_backcolor = Color.WhiteSmoke;
        public string actionbar_backgroundimage = "";

        /// <summary>
        /// The key for this field is "thumbbar_backolor" in both SkinSave and SkinLoad (and
        /// likewise "menu_backgroudimage" above), so a renamed field must keep its key or files
        /// already saved stop setting it.
        /// </summary>
        public Color thumbbar_backolor = Color.WhiteSmoke;
        public string thumbbar_backgroundimage = "";

        public Color textbox_backcolor = Color.WhiteSmoke;
        public BorderStyle textbox_borderstyle = BorderStyle.FixedSingle;

        public Color combo_backcolor = Color.WhiteSmoke;
        public BorderStyle combo_borderstyle = BorderStyle.FixedSingle;

        public Color button_backcolor = Color.WhiteSmoke;
        public FlatStyle button_borderstyle = FlatStyle.Standard;

        public Color statusbar_backcolor = Color.WhiteSmoke;
        public string statusbar_backgroundimage = "";

        public Color performancebar_backcolor = Color.WhiteSmoke;
        public string performancebar_backgroundimage = "";

        public Color panel_backcolor = Color.WhiteSmoke;
        public string panel_backgroundimage = "";
        public BorderStyle panel_borderstyle = BorderStyle.FixedSingle;

        public Color filelistselectedpanel_backcolor = Color.WhiteSmoke;
        public string filelistselectedpanel_backgroundimage = "";
        public BorderStyle filelistselectedpanel_borderstyle = BorderStyle.FixedSingle;

        public Color filelistpanel_backcolor = Color.WhiteSmoke;
        public string filelistpanel_backgroundimage = "";
        public BorderStyle filelistpanel_borderstyle = BorderStyle.FixedSingle;

        public Color form_backcolor = Color.WhiteSmoke;

        public Color control_backcolor = Color.WhiteSmoke;


        /// <summary>
        /// The gradient colours are not set by SetDefault and are neither saved nor loaded, so they
        /// keep these values.
        /// </summary>
        public Color gradient_StartColor = Color.LightBlue;
        public Color gradient_EndColor = Color.Blue;
        #endregion
                    
		/// <summary>
		/// SetDefault runs here so a new instance starts with the built-in look without reading any
		/// file.
		/// </summary>
		public CSkin()
		{
			SetDefault();
		}
		
		
		/// <summary>
		/// Any exception while checking or creating the skins folder is swallowed, so callers
		/// cannot tell whether the folder exists afterwards.
		/// </summary>
		private void CreateSkinFolder()
        {
            string skinPath = Path.Combine(Application.StartupPath, "skins");

            try
            {
                if (!Directory.Exists(skinPath))
                {
                    Directory.CreateDirectory(skinPath);
                }
            }
            catch (Exception) 
            {
            }
                       
        }
        
        /// <summary>
        /// Unlike SkinLoad, the argument here is the output file path itself, passed straight to
        /// WriteXml; an empty string or exactly "Milk" (case-sensitive) writes nothing, and a null
        /// argument throws on Length.
        /// </summary>
        public void SkinSave(string skin)
        {
        	
        	if(skin.Length > 0 && skin != "Milk")
        	{
	        	//sauvegarde les paramétres du skin actuel
	            DataSet xmlData = new DataSet("skin");
	
	            // The table is named after the file, so saving to blue.xml writes each setting as
	            // a <blue> element with <type> and <value> children inside a <skin> root, which
	            // SkinLoad reads back as its first table.
	            xmlData.Tables.Add(Path.GetFileNameWithoutExtension(skin));
	
	            xmlData.Tables[0].Columns.Add("type");
	            xmlData.Tables[0].Columns.Add("value");
	            
	            // Colours are stored as the text from Color2String and border styles as their enum
	            // numbers, so every setting fits the two text columns.
	            SkinSaveItem(xmlData.Tables[0], "control_backcolor", Color2String(control_backcolor));
	            
	            SkinSaveItem(xmlData.Tables[0], "toolbar_backcolor", Color2String(toolbar_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "toolbar_backgroundimage", toolbar_backgroundimage);
	
	            SkinSaveItem(xmlData.Tables[0], "adressbar_backcolor", Color2String(adressbar_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "adressbar_backgroundimage", adressbar_backgroundimage);
	
	            SkinSaveItem(xmlData.Tables[0], "menu_backcolor", Color2String(menu_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "menu_backgroudimage", menu_backgroudimage);
	
	            SkinSaveItem(xmlData.Tables[0], "drivelist_backcolor", Color2String(drivelist_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "drivelist_backgroundimage", drivelist_backgroundimage);
	            // The number written is the enum value, e.g. BorderStyle.Fixed3D is stored as 2,
	            // and SkinLoad casts it back without a range check.
	            SkinSaveItem(xmlData.Tables[0], "drivelist_borderstyle", (int)drivelist_borderstyle);
	
	            SkinSaveItem(xmlData.Tables[0], "filelist_backcolor", Color2String(filelist_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "filelist_backgroundimage", filelist_backgroundimage);
	            SkinSaveItem(xmlData.Tables[0], "filelist_borderstyle", (int)filelist_borderstyle);
	
	            SkinSaveItem(xmlData.Tables[0], "actionbar_backcolor", Color2String(actionbar_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "actionbar_backgroundimage", actionbar_backgroundimage);
	
	            SkinSaveItem(xmlData.Tables[0], "thumbbar_backolor", Color2String(thumbbar_backolor));
	            SkinSaveItem(xmlData.Tables[0], "thumbbar_backgroundimage", thumbbar_backgroundimage);
	
	            SkinSaveItem(xmlData.Tables[0], "textbox_backcolor", Color2String(textbox_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "textbox_borderstyle", (int)textbox_borderstyle);
	
	            SkinSaveItem(xmlData.Tables[0], "combo_backcolor", Color2String(combo_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "combo_borderstyle", (int)combo_borderstyle);
	
	            SkinSaveItem(xmlData.Tables[0], "button_backcolor", Color2String(button_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "button_borderstyle", (int)button_borderstyle);
	
	            SkinSaveItem(xmlData.Tables[0], "statusbar_backcolor", Color2String(statusbar_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "statusbar_backgroundimage", statusbar_backgroundimage);
	
	            SkinSaveItem(xmlData.Tables[0], "performancebar_backcolor", Color2String(performancebar_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "performancebar_backgroundimage", performancebar_backgroundimage);
	
	            SkinSaveItem(xmlData.Tables[0], "panel_backcolor", Color2String(panel_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "panel_backgroundimage", panel_backgroundimage);
	            SkinSaveItem(xmlData.Tables[0], "panel_borderstyle", (int)panel_borderstyle);
	
	            SkinSaveItem(xmlData.Tables[0], "filelistselectedpanel_backcolor", Color2String(filelistselectedpanel_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "filelistselectedpanel_backgroundimage", filelistselectedpanel_backgroundimage);
	            SkinSaveItem(xmlData.Tables[0], "filelistselectedpanel_borderstyle", (int)filelistselectedpanel_borderstyle);
	
	            SkinSaveItem(xmlData.Tables[0], "filelistpanel_backcolor", Color2String(filelistpanel_backcolor));
	            SkinSaveItem(xmlData.Tables[0], "filelistpanel_backgroundimage", filelistpanel_backgroundimage);
	            SkinSaveItem(xmlData.Tables[0], "filelistpanel_borderstyle", (int)filelistpanel_borderstyle);
	
	            SkinSaveItem(xmlData.Tables[0], "form_backcolor", Color2String(form_backcolor));
	            
	            
	            
	            
	            // WriteXml writes no schema and replaces an existing file; a folder missing from
	            // the path makes it throw, and nothing here catches that.
	            xmlData.WriteXml(skin);
        	}
            
        }
        
        /// <summary>
        /// Adds one row per setting; because the columns were added without a type they hold text,
        /// so an int border style is kept in its string form.
        /// </summary>
        private void SkinSaveItem(DataTable table, string type, object value)
        {
            DataRow row = table.NewRow();
            row["type"] = type;
            row["value"] = value;
            table.Rows.Add(row);
        }

        /// <summary>
        /// Only rows found in the file are applied and SetDefault is not called for a named skin,
        /// so a setting missing from the file keeps the value of the previously loaded skin; the
        /// same holds when the file is missing, empty or has no rows, since those cases return
        /// early.
        /// </summary>
        public void SkinLoad(string skin)
        {
            // Cleared first so the built-in skin leaves both paths empty instead of keeping the
            // previous skin's.
            cheminImage = "";
            cheminSkin = "";
            
        	if(skin.Length > 0 && skin != "Milk")
	        {
	        
	        	// For skin "blue" this gives <startup>\skins\blue\ as the folder,
	        	// <startup>\skins\blue\images for images, and then <startup>\skins\blue\blue.xml;
	        	// the trailing backslash lets the plain string append form a valid file path.
	        	cheminSkin = Path.Combine(Application.StartupPath, "skins\\" + skin + "\\");
	        	cheminImage = Path.Combine(cheminSkin, "images");
	        	cheminSkin += skin + ".xml";
	  
	        	// cheminImage is already set when this returns, so images are looked up in the new
	        	// skin's folder even though no settings were loaded.
	        	if(!File.Exists(cheminSkin))
					return;
	        	
	        	
	            // On charge le fichier XML dans un dataset
	            DataSet xmlData = new DataSet("skin");
	
	            // The schema is inferred from the file; malformed XML throws here and is not
	            // caught.
	            xmlData.ReadXml(cheminSkin, XmlReadMode.Auto);
	
	            if (xmlData.Tables.Count == 0)
	            {
	                return;
	            }
	
	            // A table with no rows leaves every setting as it was.
	            if (xmlData.Tables[0].Rows.Count == 0)
	            {
	                return;
	            }
	
	            string type;
	
	            foreach (System.Data.DataRow row in xmlData.Tables[0].Rows)
	            {
	                // Types not listed below are skipped, rows may come in any order, and when a
	                // type appears twice the later row wins.
	                type = Convert.ToString(row["type"]);
	                switch (type)
	                {
	                    case "control_backcolor":
	                        // String2Color throws on a value that is neither a known colour name
	                        // nor an integer, which stops the loop with the earlier rows already
	                        // applied.
	                        this.control_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
                    
	                    case "toolbar_backcolor":
	                        this.toolbar_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "toolbar_backgroundimage":
	                        this.toolbar_backgroundimage = Convert.ToString(row["value"]);
	                        break;
	
	                    case "adressbar_backcolor":
	                        this.adressbar_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "adressbar_backgroundimage":
	                        this.adressbar_backgroundimage = Convert.ToString(row["value"]);
	                        break;
	
	                    case "menu_backcolor":
	                        this.menu_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "menu_backgroudimage":
	                        this.menu_backgroudimage = Convert.ToString(row["value"]);
	                        break;
	
	                    case "drivelist_backcolor":
	                        this.drivelist_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "drivelist_backgroundimage":
	                        this.drivelist_backgroundimage = Convert.ToString(row["value"]);
	                        break;
	                    case "drivelist_borderstyle":
	                        // Convert.ToInt32 parses the stored text, and the cast accepts any
	                        // integer, even one outside the enum's defined values.
	                        this.drivelist_borderstyle = (BorderStyle)Convert.ToInt32(row["value"]);
	                        break;
	
	                    case "filelist_backcolor":
	                        this.filelist_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "filelist_backgroundimage":
	                        this.filelist_backgroundimage = Convert.ToString(row["value"]);
	                        break;
	                    case "filelist_borderstyle":
	                        this.filelist_borderstyle = (BorderStyle)Convert.ToInt32(row["value"]);
	                        break;
	
	                    case "actionbar_backcolor":
	                        this.actionbar_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "actionbar_backgroundimage":
	                        this.actionbar_backgroundimage = Convert.ToString(row["value"]);
	                        break;
	
	                    case "thumbbar_backolor":
	                        this.thumbbar_backolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "thumbbar_backgroundimage":
	                        this.thumbbar_backgroundimage = Convert.ToString(row["value"]);
	                        break;
	
	                    case "textbox_backcolor":
	                        this.textbox_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "textbox_borderstyle":
	                        this.textbox_borderstyle = (BorderStyle)Convert.ToInt32(row["value"]);
	                        break;
	
	                    case "combo_backcolor":
	                        this.combo_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "combo_borderstyle":
	                        this.combo_borderstyle = (BorderStyle)Convert.ToInt32(row["value"]);
	                        break;
	
	                    case "button_backcolor":
	                        this.button_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "button_borderstyle":
	                        this.button_borderstyle = (FlatStyle)Convert.ToInt32(row["value"]);
	                        break;
	
	                    case "statusbar_backcolor":
	                        this.statusbar_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "statusbar_backgroundimage":
	                        this.statusbar_backgroundimage = Convert.ToString(row["value"]);
	                        break;
	
	                    case "performancebar_backcolor":
	                        this.performancebar_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "performancebar_backgroundimage":
	                        this.performancebar_backgroundimage = Convert.ToString(row["value"]);
	                        break;
	
	                    case "panel_backcolor":
	                        this.panel_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "panel_backgroundimage":
	                        this.panel_backgroundimage = Convert.ToString(row["value"]);
	                        break;
	                    case "panel_borderstyle":
	                        this.panel_borderstyle = (BorderStyle)Convert.ToInt32(row["value"]);
	                        break;
	
	                    case "filelistselectedpanel_backcolor":
	                        this.filelistselectedpanel_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "filelistselectedpanel_backgroundimage":
	                        this.filelistselectedpanel_backgroundimage = Convert.ToString(row["value"]);
	                        break;
	                    case "filelistselectedpanel_borderstyle":
	                        this.filelistselectedpanel_borderstyle = (BorderStyle)Convert.ToInt32(row["value"]);
	                        break;
	
	                    case "filelistpanel_backcolor":
	                        this.filelistpanel_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                    case "filelistpanel_backgroundimage":
	                        this.filelistpanel_backgroundimage = Convert.ToString(row["value"]);
	                        break;
	                    case "filelistpanel_borderstyle":
	                        this.filelistpanel_borderstyle = (BorderStyle)Convert.ToInt32(row["value"]);
	                        break;
	
	
	                    case "form_backcolor":
	                        this.form_backcolor = this.String2Color(Convert.ToString(row["value"]));
	                        break;
	                }
	            }
	        }
	        else
	        {
	        	// The built-in "Milk" skin and the empty name restore every default, with
	        	// cheminSkin and cheminImage left empty.
	        	SetDefault();
	        }
       }
        
        /// <summary>
        /// Looks one folder level deep: each subfolder of chemin adds the name of every .xml file
        /// it holds, joined by ';', so folders blue and red holding blue.xml and red.xml give
        /// "blue;red". The order is whatever the file system returns, a missing folder gives an
        /// empty string, and SkinLoad can load a listed name only when its file sits in a folder of
        /// the same name.
        /// </summary>
        public string GetSkinList(string chemin)
        {

            if (!Directory.Exists(chemin))
            {
                return "";
            }

            System.Text.StringBuilder skinList = new System.Text.StringBuilder();

            foreach (string dossier in Directory.GetDirectories(chemin))
            {
                foreach (string fichier in Directory.GetFiles(dossier, "*.xml"))
                {
                    if (skinList.Length > 0) 
                	{ 
                		skinList.Append(";"); 
                	}
                    skinList.Append(Path.GetFileNameWithoutExtension(fichier));
                }
            }
            return skinList.ToString();
        }

        public void SkinApply(Form form)
        {
        }

        /// <summary>
        /// Styles the descendants of c, not c itself: each child is first offered to
        /// SkinApplyByName, and only when its name is not recognised is it styled by its runtime
        /// class name, lowercased and matched exactly, so a derived class with another name falls
        /// to the default branch.
        /// </summary>
        public void SkinApplyControl(Control c)
        {  
               foreach (Control form in c.Controls)
               {
                   if (SkinApplyByName(form) == false)
                   {
                       switch (form.GetType().Name.ToLower())
                       {
                           // The path bar is always white, whatever the skin.
                           case "smartpathbar":
                               form.BackColor = Color.White;
                               break;

                           case "historybar":
                               form.BackColor = panel_backcolor;
                               break;

                           case "menustrip":
                               form.BackColor = menu_backcolor;
                               break;

                           // These types keep their current colours; only the default branch
                           // applies control_backcolor to types not listed.
                           case "listview":
                               break;

                           case "splitter":
                               break;

                           case "label":
                               break;

                           case "groupbox":
                               form.BackColor = panel_backcolor;
                               break;

                           // Text and combo boxes hosted in tool strips take the button colour.
                           case "toolstripcomboboxcontrol":
                               form.BackColor = button_backcolor;
                               break;

                           case "toolstriptextboxcontrol":
                               form.BackColor = button_backcolor;
                               break;

                           case "checkbox":
                               break;

                           case "panel":
                               form.BackColor = panel_backcolor;
                               // Image.FromFile keeps the image file open for as long as the Image
                               // lives, and each pass loads a fresh copy.
                               if (TestImage(panel_backgroundimage))
                               {
                                   ((Panel)form).BackgroundImage = Image.FromFile(Path.Combine(cheminImage, panel_backgroundimage));
                               }
                               ((Panel)form).BorderStyle = panel_borderstyle;
                               break;

                           case "button":
                               form.BackColor = button_backcolor;
                               ((Button)form).FlatStyle = button_borderstyle;
                               break;

                           case "textbox":
                               form.BackColor = button_backcolor;
                               ((TextBox)form).BorderStyle = textbox_borderstyle;
                               break;

                           case "radiobutton":
                               break;

                           case "cyclingprogressbar":
                               break;

                           // Every type not listed, including custom controls and containers, gets
                           // control_backcolor.
                           default:
                               form.BackColor = control_backcolor;
                               break;
                       }             
                   }
                   // The recursion runs whether or not the child was styled, so controls inside a
                   // named control are styled too; its depth follows the nesting of the control
                   // tree.
                   if (form.Controls.Count > 0)
                   {
                       this.SkinApplyControl(form);
                   }
               }
        }

        /// <summary>
        /// Returns true when the lowercased Name is one of the fixed names below, telling
        /// SkinApplyControl to skip type-based styling. Each branch casts to a specific control
        /// type, so a control carrying one of these names but of another type throws
        /// InvalidCastException.
        /// </summary>
        public bool SkinApplyByName(Control control)
        {
            bool _ret = true;

            switch (control.Name.ToLower())
            {
                case "lv_gauche":
                    control.BackColor = drivelist_backcolor;
                    if (TestImage(drivelist_backgroundimage))
                    {
                        ((ListView)control).BackgroundImage = Image.FromFile(Path.Combine(cheminImage, drivelist_backgroundimage));
                    }
                    ((ListView)control).BorderStyle = this.drivelist_borderstyle;
                    break;
                case "filelist":
                    control.BackColor = filelist_backcolor;
                    if (TestImage(filelist_backgroundimage))
                    {
                        ((ListView)control).BackgroundImage = Image.FromFile(Path.Combine(cheminImage, filelist_backgroundimage));
                    }
                    ((ListView)control).BorderStyle = filelist_borderstyle;
                    break;
                case "sbstatut":
                    // The bars from here on get a colour and an optional image but no border
                    // style.
                    control.BackColor = statusbar_backcolor;
                    if (TestImage(statusbar_backgroundimage))
                    {
                        ((StatusStrip)control).BackgroundImage = Image.FromFile(Path.Combine(cheminImage, statusbar_backgroundimage));
                    }
                    break;
                case "tbaction":
                    control.BackColor = actionbar_backcolor;
                    if (TestImage(actionbar_backgroundimage))
                    {
                        ((ToolStrip)control).BackgroundImage = Image.FromFile(Path.Combine(cheminImage, actionbar_backgroundimage));
                    }
                    break;
                case "tbcommande":
                    control.BackColor = adressbar_backcolor;
                    if (TestImage(adressbar_backgroundimage))
                    {
                        ((Panel)control).BackgroundImage = Image.FromFile(Path.Combine(cheminImage, adressbar_backgroundimage));
                    }
                    break;
                case "tbtoolbar":
                    control.BackColor = toolbar_backcolor;
                    if (TestImage(toolbar_backgroundimage))
                    {
                        ((ToolStrip)control).BackgroundImage = Image.FromFile(Path.Combine(cheminImage, toolbar_backgroundimage));
                    }
                    break;
                case "sbperf":
                    control.BackColor = performancebar_backcolor;
                    if (TestImage(performancebar_backgroundimage))
                    {
                        ((ToolStrip)control).BackgroundImage = Image.FromFile(Path.Combine(cheminImage, performancebar_backgroundimage));
                    }
                    break;
                // tbapercu is left untouched but still counts as handled, so the type switch does
                // not recolour it.
                case "tbapercu":
                    break;
                default:
                    _ret = false;
                    break;
            }

            return _ret;
        }

        /// <summary>
        /// Vérifie qu'un nom d'image se trouve bien dans le dossier skin
        /// </summary>
        private bool TestImage(string name)
        {
            // An empty name means no image, and a null name throws on Length; otherwise the name
            // counts only if the file exists in cheminImage, so a missing image leaves the
            // background as it was.
            if (name.Length == 0)
            {
                return false;
            }

            return File.Exists(Path.Combine(cheminImage, name));
        }

		/// <summary>
		/// Color.FromName("Control") yields the system Control colour, which follows the Windows
		/// theme and is saved by name rather than as fixed ARGB.
		/// </summary>
		private void SetDefault()
		{

            control_backcolor = Color.White;

            toolbar_backcolor = Color.FromName("Control");
            toolbar_backgroundimage = "";

            adressbar_backcolor = Color.Gainsboro;
            adressbar_backgroundimage = "";

            menu_backcolor = Color.FromName("Control");
            menu_backgroudimage = "";

            drivelist_backcolor = Color.White;
            drivelist_backgroundimage = "";
            drivelist_borderstyle = BorderStyle.Fixed3D;

            filelist_backcolor = Color.White;
            filelist_backgroundimage = "";
            filelist_borderstyle = BorderStyle.FixedSingle;


            actionbar_backcolor = Color.WhiteSmoke;
            actionbar_backgroundimage = "";

            thumbbar_backolor = Color.WhiteSmoke;
            thumbbar_backgroundimage = "";

            textbox_backcolor = Color.FromName("Control");
            textbox_borderstyle = BorderStyle.FixedSingle;

            combo_backcolor = Color.FromName("Control");
            combo_borderstyle = BorderStyle.FixedSingle;

            button_backcolor = Color.WhiteSmoke;
            button_borderstyle = FlatStyle.Standard;

            statusbar_backcolor = Color.White;
            statusbar_backgroundimage = "";

            performancebar_backcolor = Color.Gainsboro;
            performancebar_backgroundimage = "";

            panel_backcolor = Color.WhiteSmoke;
            panel_backgroundimage = "";
            panel_borderstyle = BorderStyle.None;

            filelistselectedpanel_backcolor = Color.SkyBlue;
            filelistselectedpanel_backgroundimage = "";
            filelistselectedpanel_borderstyle = BorderStyle.None;

            filelistpanel_backcolor = Color.WhiteSmoke;
            filelistpanel_backgroundimage = "";
            filelistpanel_borderstyle = BorderStyle.None;

            form_backcolor = Color.FromName("Control");		
		
		}
		
        private string Color2String(Color couleur)
        {
            string _ret = "";

            // Known colours, named and system ones alike, are saved by name, e.g. WhiteSmoke; any
            // other colour is saved as its signed ARGB integer, so an opaque 0xFF0000FF built with
            // FromArgb becomes -16776961.
            if (couleur.IsKnownColor)
            {
                _ret = couleur.Name;
            }
            else
            {
                _ret = couleur.ToArgb().ToString();
            }

            return _ret;
        }

        private Color String2Color(string strColor)
        {

            // A name FromName does not recognise gives a colour that is not known, so the text is
            // then parsed as the integer written by Color2String: "-16776961" comes back as opaque
            // blue, while an unknown name or empty text makes Int32.Parse throw FormatException.
            if (Color.FromName(strColor).IsKnownColor)
            {
                return Color.FromName(strColor);
            }
            else
            {
                return Color.FromArgb(Int32.Parse(strColor));
            }

        }
        
    }
}
