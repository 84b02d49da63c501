/*
 * Records file operations so they can be undone in groups. A CUndo holds parallel lists of old
 * path, new path and action, one triple per operation, and CUndoList stacks these groups. Annuler
 * pops the newest group and replays its triples from newest to oldest, reversing each one on disk;
 * a failing step is skipped and the rest still run.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MyFinder
{
	public class CUndoList
	{
		public List<CUndo>	undo;

		public int Count
		{
			get
			{
				if (undo != null)
					return undo.Count;
				return 0;
			}
		}

		/// <summary>
		/// Returns the group-level action of the newest group, not that of its last triple, which
		/// can differ when triples were added with an explicit action.
		/// </summary>
		public CUndo.TypeOfAction LastAction
		{
			get
			{
				if (this.Count > 0)
					return undo[undo.Count - 1].Action;
				return CUndo.TypeOfAction.None;
			}
		}

		public CUndoList()
		{
			undo = new List<CUndo>();
		}

		public void Add(CUndo undoAction)
		{
			undo.Add(undoAction);
		}

		public CUndo GetLast()
		{
			if (undo.Count == 0)
				return null;
			CUndo	retval = undo[undo.Count - 1];
			undo.RemoveAt(undo.Count - 1);
			return retval;

		}

		/// <summary>
		/// Défait la dernière action, du dernier élément au premier : les copies sont effacées, les
		/// fichiers déplacés reviennent, les dossiers créés sont retirés s'ils sont vides. Un élément
		/// qui n'est plus là est passé.
		/// </summary>
		public void Annuler()
		{
			CUndo	last = GetLast();
			string	oldFileState = "", newFileState = "";
			CUndo.TypeOfAction	action = CUndo.TypeOfAction.None;

			// The popped group is drained completely, and the loop ends when GetLast returns
			// false. Delete and None entries are consumed without touching the disk.
			while (last != null && last.GetLast(ref oldFileState, ref newFileState, ref action))
			{
				try
				{
					switch (action)
					{
						case CUndo.TypeOfAction.Copy:
							File.Delete(newFileState);
							break;
						case CUndo.TypeOfAction.Move:
						case CUndo.TypeOfAction.Rename:
							// Recreates the original folder first, since File.Move fails when the
							// target directory no longer exists.
							Directory.CreateDirectory(Path.GetDirectoryName(oldFileState));
							File.Move(newFileState, oldFileState);
							break;
						case CUndo.TypeOfAction.CreateDirectory:
							// A non-recursive Directory.Delete throws on a non-empty folder; the
							// catch swallows that error and leaves the folder in place.
							Directory.Delete(newFileState);
							break;
					}
				}
				catch
				{
				}
			}
		}

	}

	/// <summary>
	/// Etats anterieurs et nouveaux d'une action annulable.
	/// </summary>
	public class CUndo
	{


		public enum TypeOfAction {None = 0, Delete, Copy, Move, Rename, CreateDirectory};

		/// <summary>
		/// This is the default for triples added through the two-argument Add, and the action
		/// reported for the whole group.
		/// </summary>
		private TypeOfAction		action;

		// Les etats anterieurs 
		public List<string>	oldState;
		// les nouveaux états
		public List<string>	newState;

		// les actions réalisees
		public List<TypeOfAction>	actionItem;

		public TypeOfAction Action
		{
			get { return action; }
			set { action = value; }
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="action"></param>
		public CUndo(TypeOfAction action)
		{
			this.action = action;
			oldState = new List<string>();
			newState = new List<string>();
			actionItem = new List<TypeOfAction>();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="action"></param>
		public CUndo(TypeOfAction action, 
									string oldFileState, string newFileState)
		{
			this.action = action;
			oldState = new List<string>();
			newState = new List<string>();
			actionItem = new List<TypeOfAction>();

			Add(oldFileState, newFileState, action);
		}

		public void Add(string oldFileSate, string newFileState, TypeOfAction action)
		{
			oldState.Add(oldFileSate);
			newState.Add(newFileState);
			actionItem.Add(action);
		}

		public void Add(string oldFileSate, string newFileState)
		{
			Add(oldFileSate, newFileState, this.action);
		}


		public bool GetLast(ref string oldFileState,
												ref string newFileState,
												ref TypeOfAction action)
		{
			bool	retVal = false;

			// On an empty group this returns false and leaves the ref arguments unchanged.
			if ((oldState.Count == 0) || (newState.Count == 0))
				return retVal;

			// recupere
			oldFileState = oldState[oldState.Count - 1];
			newFileState = newState[newState.Count - 1];
			action = actionItem[actionItem.Count - 1];
			
			retVal = true;

			// efface
			oldState.RemoveAt(oldState.Count - 1);
			newState.RemoveAt(newState.Count - 1);
			actionItem.RemoveAt(actionItem.Count - 1);
			return retVal;
		}

		public bool GetLast(ref string oldFileState,
												ref string newFileState,
												TypeOfAction action)
		{
			bool	retVal = false;

			if ((oldState.Count == 0) || (newState.Count == 0))
				return retVal;

			// Takes the most recent triple with the requested action wherever it sits, so later
			// triples stay in the lists. The action is passed by value, so only the two paths
			// reach the caller.
			int		pos = actionItem.LastIndexOf(action);

			if (pos < 0)
				return retVal;

			// recupere
			oldFileState = oldState[pos];
			newFileState = newState[pos];
			action = actionItem[pos];
			
			retVal = true;

			// efface
			oldState.RemoveAt(pos);
			newState.RemoveAt(pos);
			actionItem.RemoveAt(pos);
			return retVal;
		}
	}
}
