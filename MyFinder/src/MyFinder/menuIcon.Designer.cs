namespace MyFinder
{
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class menuIcon {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal menuIcon() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MyFinder.menuIcon", typeof(menuIcon).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement particulière.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap AlignTableCellMiddleLeftJustHS {
            get {
                object obj = ResourceManager.GetObject("AlignTableCellMiddleLeftJustHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ClearFolder {
            get {
                object obj = ResourceManager.GetObject("ClearFolder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap CloseAllTab {
            get {
                object obj = ResourceManager.GetObject("CloseAllTab", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap CloseTab {
            get {
                object obj = ResourceManager.GetObject("CloseTab", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap CommentHS {
            get {
                object obj = ResourceManager.GetObject("CommentHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap CompareFolder {
            get {
                object obj = ResourceManager.GetObject("CompareFolder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Config {
            get {
                object obj = ResourceManager.GetObject("Config", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ConnectDrive {
            get {
                object obj = ResourceManager.GetObject("ConnectDrive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ControlCrc {
            get {
                object obj = ResourceManager.GetObject("ControlCrc", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Copy {
            get {
                object obj = ResourceManager.GetObject("Copy", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Copy2left {
            get {
                object obj = ResourceManager.GetObject("Copy2left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Copy2right {
            get {
                object obj = ResourceManager.GetObject("Copy2right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Copyinfolder {
            get {
                object obj = ResourceManager.GetObject("Copyinfolder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Cut {
            get {
                object obj = ResourceManager.GetObject("Cut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DisconnectDrive {
            get {
                object obj = ResourceManager.GetObject("DisconnectDrive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DoubleLeftArrowHS {
            get {
                object obj = ResourceManager.GetObject("DoubleLeftArrowHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DoubleRightArrowHS {
            get {
                object obj = ResourceManager.GetObject("DoubleRightArrowHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap EditFile {
            get {
                object obj = ResourceManager.GetObject("EditFile", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap EditTag {
            get {
                object obj = ResourceManager.GetObject("EditTag", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Edit_UndoHS {
            get {
                object obj = ResourceManager.GetObject("Edit_UndoHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap EnterKey {
            get {
                object obj = ResourceManager.GetObject("EnterKey", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FillDownHS {
            get {
                object obj = ResourceManager.GetObject("FillDownHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FillUpHS {
            get {
                object obj = ResourceManager.GetObject("FillUpHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Fractionner {
            get {
                object obj = ResourceManager.GetObject("Fractionner", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GetFolderSize {
            get {
                object obj = ResourceManager.GetObject("GetFolderSize", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GoLast {
            get {
                object obj = ResourceManager.GetObject("GoLast", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GoNext {
            get {
                object obj = ResourceManager.GetObject("GoNext", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GoParentFolder {
            get {
                object obj = ResourceManager.GetObject("GoParentFolder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GoRoot {
            get {
                object obj = ResourceManager.GetObject("GoRoot", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap GoWebSite {
            get {
                object obj = ResourceManager.GetObject("GoWebSite", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Help {
            get {
                object obj = ResourceManager.GetObject("Help", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap HideDriveList {
            get {
                object obj = ResourceManager.GetObject("HideDriveList", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap InvertPanel {
            get {
                object obj = ResourceManager.GetObject("InvertPanel", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap LoadSelection {
            get {
                object obj = ResourceManager.GetObject("LoadSelection", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap MakeCrc {
            get {
                object obj = ResourceManager.GetObject("MakeCrc", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Move2Folder {
            get {
                object obj = ResourceManager.GetObject("Move2Folder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap NewFile {
            get {
                object obj = ResourceManager.GetObject("NewFile", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap NewFolder {
            get {
                object obj = ResourceManager.GetObject("NewFolder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap NewTab {
            get {
                object obj = ResourceManager.GetObject("NewTab", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Panel1 {
            get {
                object obj = ResourceManager.GetObject("Panel1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Panel2Landscape {
            get {
                object obj = ResourceManager.GetObject("Panel2Landscape", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Panel2Portrait {
            get {
                object obj = ResourceManager.GetObject("Panel2Portrait", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Panel3 {
            get {
                object obj = ResourceManager.GetObject("Panel3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Paste {
            get {
                object obj = ResourceManager.GetObject("Paste", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PictureMode {
            get {
                object obj = ResourceManager.GetObject("PictureMode", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PrintHS {
            get {
                object obj = ResourceManager.GetObject("PrintHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Prompt {
            get {
                object obj = ResourceManager.GetObject("Prompt", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Properties {
            get {
                object obj = ResourceManager.GetObject("Properties", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Recomposer {
            get {
                object obj = ResourceManager.GetObject("Recomposer", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap RedimColumn {
            get {
                object obj = ResourceManager.GetObject("RedimColumn", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Refresh {
            get {
                object obj = ResourceManager.GetObject("Refresh", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Search {
            get {
                object obj = ResourceManager.GetObject("Search", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap SendBug {
            get {
                object obj = ResourceManager.GetObject("SendBug", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap SendToBin {
            get {
                object obj = ResourceManager.GetObject("SendToBin", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap TraitementLot {
            get {
                object obj = ResourceManager.GetObject("TraitementLot", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WarningHS {
            get {
                object obj = ResourceManager.GetObject("WarningHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap aplatir {
            get {
                object obj = ResourceManager.GetObject("aplatir", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap arbo {
            get {
                object obj = ResourceManager.GetObject("arbo", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap attributs {
            get {
                object obj = ResourceManager.GetObject("attributs", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap compareversionsHS1 {
            get {
                object obj = ResourceManager.GetObject("compareversionsHS1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap compress {
            get {
                object obj = ResourceManager.GetObject("compress", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap crypt {
            get {
                object obj = ResourceManager.GetObject("crypt", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap decrypt {
            get {
                object obj = ResourceManager.GetObject("decrypt", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap envoyervers {
            get {
                object obj = ResourceManager.GetObject("envoyervers", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap eps_closedHS {
            get {
                object obj = ResourceManager.GetObject("eps_closedHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap explorearchive {
            get {
                object obj = ResourceManager.GetObject("explorearchive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap exportfolder {
            get {
                object obj = ResourceManager.GetObject("exportfolder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fichiersystem {
            get {
                object obj = ResourceManager.GetObject("fichiersystem", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap filefind {
            get {
                object obj = ResourceManager.GetObject("filefind", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap folder2_box16 {
            get {
                object obj = ResourceManager.GetObject("folder2_box16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap logfolder {
            get {
                object obj = ResourceManager.GetObject("logfolder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ouvrir {
            get {
                object obj = ResourceManager.GetObject("ouvrir", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ouvriravec {
            get {
                object obj = ResourceManager.GetObject("ouvriravec", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap panier {
            get {
                object obj = ResourceManager.GetObject("panier", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap panieradd {
            get {
                object obj = ResourceManager.GetObject("panieradd", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap panierdel {
            get {
                object obj = ResourceManager.GetObject("panierdel", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap partager {
            get {
                object obj = ResourceManager.GetObject("partager", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap plugin {
            get {
                object obj = ResourceManager.GetObject("plugin", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap quitter {
            get {
                object obj = ResourceManager.GetObject("quitter", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap racine {
            get {
                object obj = ResourceManager.GetObject("racine", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap redimphoto {
            get {
                object obj = ResourceManager.GetObject("redimphoto", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap refreshdrive {
            get {
                object obj = ResourceManager.GetObject("refreshdrive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap rename {
            get {
                object obj = ResourceManager.GetObject("rename", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap saveselection {
            get {
                object obj = ResourceManager.GetObject("saveselection", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap savetabs {
            get {
                object obj = ResourceManager.GetObject("savetabs", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap selectall {
            get {
                object obj = ResourceManager.GetObject("selectall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap selectext {
            get {
                object obj = ResourceManager.GetObject("selectext", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap selectfile {
            get {
                object obj = ResourceManager.GetObject("selectfile", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap selectindentique {
            get {
                object obj = ResourceManager.GetObject("selectindentique", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap selectinvert {
            get {
                object obj = ResourceManager.GetObject("selectinvert", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap shortcut {
            get {
                object obj = ResourceManager.GetObject("shortcut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap shortcut1 {
            get {
                object obj = ResourceManager.GetObject("shortcut1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sortAsc {
            get {
                object obj = ResourceManager.GetObject("sortAsc", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sortDesc {
            get {
                object obj = ResourceManager.GetObject("sortDesc", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap unzip {
            get {
                object obj = ResourceManager.GetObject("unzip", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap verrouasc {
            get {
                object obj = ResourceManager.GetObject("verrouasc", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap verroudesc {
            get {
                object obj = ResourceManager.GetObject("verroudesc", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
