/*
 * CListPlugin is a CFilesystem whose overrides mostly do nothing or return fixed values. Path
 * queries return empty strings, SetPath, Rename and ColumnInit report true, Sort reports false,
 * and SetOngletName echoes its input. Only GetItemInDirectory has behaviour: it moves its call
 * onto the list view's UI thread.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using Exif;
using MyFinder.interfaces;

#pragma warning disable 67
namespace MyFinder
{   
	public class CListPlugin : CFilesystem
	{
	    /// <summary>
	    /// These events are declared only to satisfy the base; this class never raises them, which
	    /// is why warning 67 is disabled.
	    /// </summary>
	    public override event DelegateListviewUpdated ListviewUpdated;
	    public override event DelegateSetPath EventSetPath;

		public CListPlugin()
		{
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			// After an explicit Dispose the finalizer is skipped, so Dispose(false) does not run
			// again.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
		#endregion

		~CListPlugin(){
			Dispose(false);
		}

		public override string GetParent(string path){
            return "";
		}


		public override string Combine(string path, string path2){ 
            return "";
		}

		public override string GetRootPath(){
            return "";
		}

		public override void ColumnSaveToParam(string typefs){

		}

		public override bool ColumnInit(string typefs){
		    return true;
		}

		public override void ShowPopupColumn(int colonneIndex, Point position){
		}

		public override string SetOngletName(string libelle){
		    return libelle;
		}

		public override bool Rename(string oldPath, string newPath){
            return true;
		}

		public override void Paste(string path, bool move){
		}

		public override void Copy(ArrayList lfic, bool deplacement){
		}

		public override bool SetPath(string path){
            return true;
		}

		public override void KeyDown(object sender, KeyEventArgs e){
		}

		public override void DoubleClic(object sender, ListViewItem item){
		}

	    public override void ShowPopup(object sender,Point pos) {
	    }

	    public override void  DoAction(ActionMenu action) {
	                
	    }

        private delegate void GetDirectoriesCallback(String path);
        public void GetItemInDirectory(string path){
            // Invoke is synchronous and blocks the caller until the UI thread has run the call. On
            // that thread InvokeRequired is false, so the re-entered call returns without further
            // work.
            if (_clist.Listview.InvokeRequired){
                GetDirectoriesCallback d=new GetDirectoriesCallback(GetItemInDirectory);
                _clist.Listview.Invoke(d,new object[]{path});
            }
		}

		public void GetDirectoriesThread(string path){
		}

	    /// <summary>
	    /// Returns false for any column and order.
	    /// </summary>
	    public override bool Sort(int colonne, SortOrder sens){
	        return false;
	    }
	}
}
