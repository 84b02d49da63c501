/*
 * Callback signatures that filesystem tabs raise for list refreshes, path changes and menu
 * actions.
 */
namespace MyFinder.interfaces
{
	public delegate void DelegateListviewUpdated(object sender);
	public delegate void DelegateSetPath(string path, bool historise);
	public delegate void DelegateAction(object sender, ActionMenu action);
}
