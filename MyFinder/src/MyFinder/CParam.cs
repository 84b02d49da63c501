using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DravolixPluginInterface;
using IxlaTra.Fichier;

namespace MyFinder
{
    /// <summary>
    /// Les paramètres passés à presque toutes les classes : les réglages (sauvegardés par Save dans
    /// GetConfigPath() et relus par le constructeur), les services partagés (traduction, skin,
    /// licence) et les références que la fenêtre principale pose au démarrage.
    /// </summary>
    public class CParam
    {
        public enum EnumPosition { Gauche, Droite, Aucun }
        /// <summary>
        /// UserDefine laisse le texte tel qu'il a été saisi.
        /// </summary>
        public enum EnumCasse { AllMajusc, AllMinusc, EachFirstLetter, FirstLetter, UserDefine }
        /// <summary>
        /// Libellé d'un lecteur : "C:\", "C:\ Sys", "Sys" ou "Sys C:\".
        /// </summary>
        public enum EnumVolumeLabel { Letter, LetterVolume, Volume, VolumeLetter }

        /// <summary>
        /// Un onglet mémorisé dans un groupe d'onglets favoris.
        /// </summary>
        public struct TTabFav
        {
            public string nomGroupe;
            public string chemin;
            public EnumPosition position;
            public bool unique;
            public bool fermeAutre;
            public CFileList.TOnglet typeList;

            public TTabFav(string nomGroupe, string chemin, EnumPosition position, bool unique, bool fermeAutre, CFileList.TOnglet typeList)
            {
                this.nomGroupe = nomGroupe;
                this.chemin = chemin;
                this.position = position;
                this.unique = unique;
                this.fermeAutre = fermeAutre;
                this.typeList = typeList;
            }
        }

        /// <summary>
        /// Une surveillance de dossier (FEspion).
        /// </summary>
        public class TSpy
        {
            public string path = "";
            public string logPath = "";
            public bool creat, edit, rename, delete, log, subFolder;
        }

        /// <summary>
        /// Couleurs du texte selon les attributs. Noir veut dire "pas de couleur" pour les
        /// listes, qui partent du noir.
        /// </summary>
        public class TAttribColor
        {
            public Color aSystem = Color.Gray;
            public Color aHidden = Color.DarkGray;
            public Color aReadOnly = Color.Black;
            public Color aArchive = Color.Black;
            public Color aCompressed = Color.Blue;
            public Color aCrypted = Color.Green;
            public Color aFolder = Color.Black;
        }

        // Page d'achat ouverte par GoBuyingPage (réglage urlAchat du fichier de configuration)
        public static string urlAchat = System.Configuration.ConfigurationManager.AppSettings["urlAchat"];

        // Services
        public CTraduction _trad = new CTraduction();
        public CSkin skin = new CSkin();
        public CNumserie serie = new CNumserie("");
        public CListCol _listCol;

        // Etat d'exécution, posé par la fenêtre principale et les listes (non sauvegardé)
        public FMain _mainFrm;
        public IntPtr mainFormHandle = IntPtr.Zero;
        public CList lvActif;
        public CFileList tabActif;
        public FCopy.TCopyInfoSource copySource;
        public FCopy.TCopyInfoDestination copyDestination;
        // Copies et déplacements faits par FCopy, que Edition > Annuler défait
        public CUndoList undoList = new CUndoList();
        public List<Panel> _lPanel = new List<Panel>();
        public List<IDravolixPlugin> _lplugins = new List<IDravolixPlugin>();
        public List<IDravolixPluginDriveList> _lpluginsDrive = new List<IDravolixPluginDriveList>();
        public List<IDravolixPluginPerf> _lpluginsPerf = new List<IDravolixPluginPerf>();
        public ArrayList historique = new ArrayList();

        // Listes sauvegardées (voir Listes)
        public TAttribColor attribColor = new TAttribColor();
        public ArrayList _lFav = new ArrayList();
        public ArrayList _lFavPath = new ArrayList();
        public List<CParamFtp> _lftp = new List<CParamFtp>();
        public ArrayList _lperfLibelle = new ArrayList();
        public ArrayList _lperfCategory = new ArrayList();
        public ArrayList _lperfCounter = new ArrayList();
        public ArrayList _lperfInstance = new ArrayList();
        public List<string> lPluginsActive = new List<string>();
        public List<string> _lVolumeMasque = new List<string>();
        public List<int> ltooltips = new List<int>();
        public List<string> ltooltipsLabel = new List<string>();
        public List<TTabFav> lTabFav = new List<TTabFav>();
        public List<CToolbar.ToolBarCommand> lToolbar = new List<CToolbar.ToolBarCommand>();
        public List<TSpy> lSpy = new List<TSpy>();
        // Couleur de fond par extension (en minuscules avec le point), listes parallèles
        public List<string> lExtColorExt = new List<string>();
        public List<Color> lExtColorColor = new List<Color>();

        // Réglages simples : tous les champs publics de ces types sont sauvegardés
        public string extPicture = ".JPG;.JPEG;.GIF;.BMP;.PNG;.TIF;.TIFF;.ICO";
        public string extAudio = ".MP3;.WAV;.WMA;.OGG;.MID";
        public string extVideo = ".AVI;.MPG;.MPEG;.WMV;.MOV;.MP4";
        public string extArchive = ".ZIP;.RAR;.ACE;.CAB;.GZ;.TAR";
        public string extFavorites = "";
        public string _editTagRenomme = "";
        public string _editeurDefaut = "";
        public string _importTag = "";
        public int delayMessage = 5;
        public int disqueAlertePercent = 10;
        public int aplatProfondeurMaxi = 0;
        public int ongletTexteLongueurMax = 30;
        public int toolbarSizeIcon = 16;
        public int NbPanneau = 2;
        public int _copyConfirmEcraserFichierExistant = 0;
        public EnumVolumeLabel formatVolume = EnumVolumeLabel.LetterVolume;
        public EnumCasse id3Casse = EnumCasse.UserDefine;
        public Color filterColor = Color.Blue;
        public Color gradientStartColor = Color.LightSteelBlue;
        public bool LvIconeAff = true, LvLigneAffiche, LvSelectionCase, LvSelectionLigne = true, LvDossierTriIndep = true, _ApercuDesactiveDefaut, _askForAllTabClose = true,
            _askForTabClose, _copyCloseAtEnd = true, _copyEcraserFichierExistant, _copyStopOnError, _copyUserInternSystem = true, _editTagRenommeChk, _iconeImage,
            _perfDateTime = true, _showFolderUp = true, _speFolderBureauAff = true, _speFolderDocumentAff = true, _speFolderImageAff = true, _speFolderMusiqueAff = true, apercuActif = true,
            apercuImgEtire, apercuVisible = true, attrHidden, attrSystem, copyKeepCreationDate = true, copyStartExpanded, copyStartPaused, diskDoubleClicSelection,
            ficheAfficheEmpty, ftpUploadTestBeforeSend, hideFilter = true, loadFavoritesAtStartup, mouseMiddleButtonSelectFile, selectOnlyName, showDriveTab,
            tabMultiline, userFolderSizeCache = true;

        public CParam()
        {
            _listCol = new CListCol(this);

            // Premier démarrage : barre d'outils, infobulles et colonnes par défaut, remplacées
            // par le fichier de réglages s'il existe
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "Dossier précédent", "", MyFinder.interfaces.ActionMenu.AllerDossierPrecedent));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "Dossier suivant", "", MyFinder.interfaces.ActionMenu.AllerDossierSuivant));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "Dossier parent", "", MyFinder.interfaces.ActionMenu.AllerDossierParent));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "", "", MyFinder.interfaces.ActionMenu.Separator));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "Nouveau dossier", "", MyFinder.interfaces.ActionMenu.NouveauDossier));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "Couper", "", MyFinder.interfaces.ActionMenu.Couper));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "Copier", "", MyFinder.interfaces.ActionMenu.Copier));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "Coller", "", MyFinder.interfaces.ActionMenu.Coller));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "Supprimer", "", MyFinder.interfaces.ActionMenu.Supprimer));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "", "", MyFinder.interfaces.ActionMenu.Separator));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "Recherche", "", MyFinder.interfaces.ActionMenu.Recherche));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "Ajouter au panier", "", MyFinder.interfaces.ActionMenu.PanierAdd));
            lToolbar.Add(new CToolbar.ToolBarCommand("", "", "Retirer du panier", "", MyFinder.interfaces.ActionMenu.PanierDel));
            ltooltips.Add((int)DravolixFileInfo.InfoFic.Type);
            ltooltipsLabel.Add("Type :");
            ltooltips.Add((int)DravolixFileInfo.InfoFic.Size);
            ltooltipsLabel.Add("Taille :");
            ltooltips.Add((int)DravolixFileInfo.InfoFic.DateModified);
            ltooltipsLabel.Add("Modifié le :");
            // Colonnes des listes de fichiers
            _listCol.ColonneAdd(vFileListView.COL_NOM, "", null);
            _listCol.ColonneAdd(vFileListView.COL_TAILLE, "", null);
            _listCol.ColonneAdd(vFileListView.COL_TYPE, "", null);
            _listCol.ColonneAdd(vFileListView.COL_MODIF, "", null);

            Load();

            _trad.LoadFile(Path.Combine(Path.Combine(Application.StartupPath, "lang"), "francais.txt"));
        }

        #region Sauvegarde

        /// <summary>
        /// Ecrit les réglages en XML (DataSet) : une ligne (type, value) par réglage simple dans
        /// la table "parametre", puis une table par liste. "" écrit le fichier par défaut.
        /// </summary>
        public void Save(string fichier)
        {
            if (fichier.Length == 0)
                fichier = Path.Combine(GetConfigPath(), "param.xml");

            DataSet xmlData = new DataSet("MyFinder");
            DataTable table = xmlData.Tables.Add("parametre");
            table.Columns.Add("type");
            table.Columns.Add("value");
            foreach (FieldInfo champ in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (EstSimple(champ.FieldType))
                    table.Rows.Add(champ.Name, VersTexte(champ.GetValue(this)));
            }
            Listes(xmlData, true);

            // Le schéma garde aussi les tables vides (une liste vidée reste vide au démarrage)
            xmlData.WriteXml(fichier, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Relit le fichier écrit par Save(""). Sans fichier, les valeurs par défaut restent ;
        /// un fichier illisible est ignoré pour que le programme démarre quand même.
        /// </summary>
        private void Load()
        {
            string fichier = Path.Combine(GetConfigPath(), "param.xml");
            if (!File.Exists(fichier))
                return;

            try
            {
                DataSet xmlData = new DataSet("MyFinder");
                xmlData.ReadXml(fichier);
                if (xmlData.Tables.Contains("parametre"))
                {
                    foreach (DataRow row in xmlData.Tables["parametre"].Rows)
                    {
                        FieldInfo champ = GetType().GetField(Convert.ToString(row["type"]), BindingFlags.Public | BindingFlags.Instance);
                        if (champ != null && EstSimple(champ.FieldType))
                            champ.SetValue(this, DepuisTexte(row["value"], champ.FieldType));
                    }
                }
                Listes(xmlData, false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Les listes gardées dans le fichier de réglages, avec le type de leurs éléments.
        /// </summary>
        private void Listes(DataSet xmlData, bool sauve)
        {
            Liste(xmlData, sauve, "_lFav", _lFav, typeof(string));
            Liste(xmlData, sauve, "_lFavPath", _lFavPath, typeof(string));
            Liste(xmlData, sauve, "_lftp", _lftp, typeof(CParamFtp));
            Liste(xmlData, sauve, "_lperfLibelle", _lperfLibelle, typeof(string));
            Liste(xmlData, sauve, "_lperfCategory", _lperfCategory, typeof(string));
            Liste(xmlData, sauve, "_lperfCounter", _lperfCounter, typeof(string));
            Liste(xmlData, sauve, "_lperfInstance", _lperfInstance, typeof(string));
            Liste(xmlData, sauve, "lPluginsActive", lPluginsActive, typeof(string));
            Liste(xmlData, sauve, "_lVolumeMasque", _lVolumeMasque, typeof(string));
            Liste(xmlData, sauve, "ltooltips", ltooltips, typeof(int));
            Liste(xmlData, sauve, "ltooltipsLabel", ltooltipsLabel, typeof(string));
            Liste(xmlData, sauve, "lTabFav", lTabFav, typeof(TTabFav));
            Liste(xmlData, sauve, "lToolbar", lToolbar, typeof(CToolbar.ToolBarCommand));
            Liste(xmlData, sauve, "lSpy", lSpy, typeof(TSpy));
            Liste(xmlData, sauve, "lExtColorExt", lExtColorExt, typeof(string));
            Liste(xmlData, sauve, "lExtColorColor", lExtColorColor, typeof(Color));
            // Colonnes des listes de fichiers
            Liste(xmlData, sauve, "_lcol", _listCol._lcol, typeof(int));
            Liste(xmlData, sauve, "_lcolFormat", _listCol._lcolFormat, typeof(string));

            List<TAttribColor> couleurs = new List<TAttribColor>();
            couleurs.Add(attribColor);
            Liste(xmlData, sauve, "attribColor", couleurs, typeof(TAttribColor));
            if (couleurs.Count > 0)
                attribColor = couleurs[0];
        }

        /// <summary>
        /// Une table par liste, une ligne par élément : une colonne "value" pour une valeur
        /// simple, sinon une colonne par champ simple de l'élément. Le mot de passe FTP temporaire
        /// n'est valable que pour la session et n'est pas écrit.
        /// </summary>
        private void Liste(DataSet xmlData, bool sauve, string nom, IList liste, Type type)
        {
            List<FieldInfo> champs = new List<FieldInfo>();
            if (!EstSimple(type))
            {
                foreach (FieldInfo champ in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (EstSimple(champ.FieldType) && champ.Name != "motdepassetemp")
                        champs.Add(champ);
                }
            }

            if (sauve)
            {
                DataTable table = xmlData.Tables.Add(nom);
                if (champs.Count == 0)
                    table.Columns.Add("value");
                foreach (FieldInfo champ in champs)
                    table.Columns.Add(champ.Name);

                foreach (object element in liste)
                {
                    DataRow row = table.NewRow();
                    if (champs.Count == 0)
                        row["value"] = VersTexte(element);
                    foreach (FieldInfo champ in champs)
                        row[champ.Name] = VersTexte(champ.GetValue(element));
                    table.Rows.Add(row);
                }
            }
            else if (xmlData.Tables.Contains(nom))
            {
                liste.Clear();
                foreach (DataRow row in xmlData.Tables[nom].Rows)
                {
                    object element = champs.Count == 0 ? DepuisTexte(row["value"], type) : Activator.CreateInstance(type);
                    foreach (FieldInfo champ in champs)
                    {
                        if (row.Table.Columns.Contains(champ.Name))
                            champ.SetValue(element, DepuisTexte(row[champ.Name], champ.FieldType));
                    }
                    liste.Add(element);
                }
            }
        }

        private static bool EstSimple(Type type)
        {
            return type == typeof(string) || type == typeof(int) || type == typeof(bool) || type == typeof(Color) || type.IsEnum;
        }

        private static string VersTexte(object valeur)
        {
            if (valeur == null)
                return "";
            return TypeDescriptor.GetConverter(valeur.GetType()).ConvertToInvariantString(valeur);
        }

        private static object DepuisTexte(object valeur, Type type)
        {
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(Convert.ToString(valeur));
        }

        /// <summary>
        /// Dossier des fichiers de configuration de l'utilisateur (créé s'il manque).
        /// </summary>
        public string GetConfigPath()
        {
            string chemin = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MyFinder");
            if (!Directory.Exists(chemin))
                Directory.CreateDirectory(chemin);
            return chemin;
        }

        #endregion

        /// <summary>
        /// Dossier temporaire du programme (créé s'il manque).
        /// </summary>
        public static string TempFolderGet()
        {
            string chemin = Path.Combine(Path.GetTempPath(), "MyFinder");
            if (!Directory.Exists(chemin))
                Directory.CreateDirectory(chemin);
            return chemin;
        }

        public static void GoBuyingPage()
        {
            Process.Start(urlAchat);
        }

        #region Favoris

        /// <summary>
        /// Ajoute un favori ; false si ce chemin y est déjà. Sans nom (racine d'un lecteur), le
        /// chemin sert de nom.
        /// </summary>
        public bool FavorisAdd(string nom, string path)
        {
            if (FavorisExist(path) >= 0)
                return false;

            if (string.IsNullOrEmpty(nom))
                nom = path;
            _lFav.Add(nom);
            _lFavPath.Add(path);
            return true;
        }

        public void FavorisClear()
        {
            _lFav.Clear();
            _lFavPath.Clear();
        }

        public void FavorisDelete(string path)
        {
            int i = FavorisExist(path);
            if (i >= 0)
            {
                _lFav.RemoveAt(i);
                _lFavPath.RemoveAt(i);
            }
        }

        /// <summary>
        /// Position du favori de ce chemin, -1 s'il n'y en a pas.
        /// </summary>
        public int FavorisExist(string path)
        {
            return _lFavPath.IndexOf(path);
        }

        /// <summary>
        /// Change le chemin d'un favori ; son nom reste.
        /// </summary>
        public void FavorisUpdate(string oldPath, string newPath)
        {
            int i = FavorisExist(oldPath);
            if (i >= 0)
                _lFavPath[i] = newPath;
        }

        /// <summary>
        /// Nombre d'onglets mémorisés dans un groupe.
        /// </summary>
        public int GetOngletFavorisNb(string nomGroupe)
        {
            int nb = 0;
            foreach (TTabFav tab in lTabFav)
            {
                if (tab.nomGroupe == nomGroupe)
                    nb++;
            }
            return nb;
        }

        #endregion

        #region Ftp

        /// <summary>
        /// Ajoute un serveur. Un serveur déjà dans la liste (modifié sur place par la fenêtre de
        /// configuration) n'est pas ajouté une seconde fois.
        /// </summary>
        public void FtpAdd(CParamFtp ftp)
        {
            if (!_lftp.Contains(ftp))
                _lftp.Add(ftp);
        }

        public void FtpDelete(CParamFtp ftp)
        {
            _lftp.Remove(ftp);
        }

        #endregion

        #region Couleurs

        /// <summary>
        /// Couleur de fond d'une extension (".txt"), Color.Empty si elle n'en a pas.
        /// </summary>
        public Color ExtColorGetFromExt(string ext)
        {
            int i = lExtColorExt.IndexOf(ext);
            if (i >= 0 && i < lExtColorColor.Count)
                return lExtColorColor[i];
            return Color.Empty;
        }

        /// <summary>
        /// Mêmes règles que les listes : système puis caché remplacent la couleur, lecture seule,
        /// archive, compressé, crypté et dossier ne s'appliquent que tant qu'elle est noire. aff
        /// passe à false pour un élément système ou caché qui doit être masqué. color et aff ne
        /// sont pas remis à zéro ici.
        /// </summary>
        public void GetColorFromAttributes(string attrib, bool isFolder, ref Color color, ref bool aff)
        {
            if (attrib.IndexOf("S") >= 0)
            {
                if (attrSystem) aff = false;
                color = attribColor.aSystem;
            }
            if (attrib.IndexOf("H") >= 0)
            {
                if (attrHidden) aff = false;
                color = attribColor.aHidden;
            }
            if (attrib.IndexOf("R") >= 0 && color == Color.Black)
                color = attribColor.aReadOnly;
            if (attrib.IndexOf("A") >= 0 && color == Color.Black)
                color = attribColor.aArchive;
            if (attrib.IndexOf("C") >= 0 && color == Color.Black)
                color = attribColor.aCompressed;
            if (attrib.IndexOf("E") >= 0 && color == Color.Black)
                color = attribColor.aCrypted;
            if (isFolder && color == Color.Black)
                color = attribColor.aFolder;
        }

        #endregion

        #region Espions

        public void AddSpy(TSpy spy)
        {
            lSpy.Add(spy);
        }

        public void RemoveSpy(TSpy spy)
        {
            lSpy.Remove(spy);
        }

        #endregion
    }
}
