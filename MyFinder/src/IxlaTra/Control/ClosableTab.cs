using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace IxlaTra.Control
{       
        public class ClosableTab : TabControl
        {
                /// <summary>
                /// Delegate de l'évenement avant la fermeture de l'onglet clické
                /// </summary>
                public event OnBeforeCloseTab BeforeCloseATabPage;
                /// <summary>
                /// Delegate de l'évenement DropFinish
                /// </summary>
                public event OnDropFinish DropFinish;
                /// <summary>
				/// Delegate de l'évenement DuplicateTabPage
				/// </summary>

				public event OnDuplicateTabPage DuplicateTabPage;		
				
				protected Rectangle _dragRect;
				protected bool _isDrag;

                /// <summary>
                /// Constructeur du contrôle
                /// </summary>
                public ClosableTab():base()
                {
                        BeforeCloseATabPage = null;
                        this.HotTrack = false;
                        this.DrawMode = TabDrawMode.Normal;
                        // Needed for drag events to reach this control.
                        this.AllowDrop = true;
                }

                /// <summary>
                /// Surcharge de l'événement onMouseDown sur le contrôle tabulé
                /// </summary>
                /// <param name="e"></param>
                protected override void OnMouseDown(MouseEventArgs e)	      		
                {
                        base.OnMouseDown(e);
                        // Any press cancels a pending drag. Only a left press with a selected tab
                        // arms one.
                        _isDrag = false;
                        if(e.Button == MouseButtons.Left && (this.SelectedTab != null)) 
						{
							_isDrag = true;
							// This 20x20 box is centred on the press point. A drag starts only
							// once the mouse leaves it, so a plain click just selects the tab.
							_dragRect.X = e.X - 10;
							_dragRect.Y = e.Y - 10;
							_dragRect.Width = 20;
							_dragRect.Height = 20;
						}
                }
				
                protected override void OnMouseUp(MouseEventArgs e)
                {
                        base.OnMouseUp(e);
						_isDrag = false;
						_dragRect = Rectangle.Empty;
                }	
				
				public TabPage GetTabPageByPoint(Point pt)
				{
					TabPage tabPage = null;
					
					for(int i=0; i < TabPages.Count; i++)
					{
						// Returns the first tab whose header holds the point, or null if none
						// does.
						if (GetTabRect(i).Contains(pt))
						{
							tabPage = TabPages[i];
							break;
						}
						
					}
					
					return tabPage;
				}

                protected override void OnMouseMove(MouseEventArgs e)
                {
                        base.OnMouseMove(e);

						if(_isDrag && SelectedTab != null)
						{                        
                        	if( e.X < _dragRect.X || 
                            	e.Y < _dragRect.Y  || 
                             	e.X > (_dragRect.X+_dragRect.Width) || 
                             	e.Y > (_dragRect.Y+_dragRect.Height) ) 
                        	{
								DoDragDrop(SelectedTab, DragDropEffects.Copy | DragDropEffects.Move);
								// DoDragDrop returns only after the drop or cancel, so the drag is
								// disarmed afterwards to stop the next move starting another.
								_isDrag = false;
								_dragRect = Rectangle.Empty;
                        	}
						}
                }

                /// <summary>
                /// Drag coordinates arrive in screen space, but GetTabRect works in client space,
                /// so the point is converted before hit-testing.
                /// </summary>
                protected override void OnDragDrop(DragEventArgs drgevent)
                {
						Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
						
						//Pour gérer la duplication d'un onglet si on pousse sur shift en droppant l'onglet
                        if(drgevent.Data.GetDataPresent(typeof(TabPage))) 
                        {                        
                                TabPage page = (TabPage) drgevent.Data.GetData(typeof(TabPage));
                                
                                // Dropping outside every tab header inserts at index 0.
                                int dest = 0;
                                TabPage pageDest = GetTabPageByPoint(p);
                                if(pageDest != null  && pageDest == page) 
                                {
                                        // Dropping a tab onto its own header does nothing.
                                        return;
                                }
                                if (pageDest != null) 
                                {
                                		//on a un sur élément, on push les autres vers la droite
                                        dest = TabPages.IndexOf(pageDest);
                                }
                                // Effect is set in OnDragOver from the Shift key.
                                if(drgevent.Effect == DragDropEffects.Copy) 
                                {
                                	if(DuplicateTabPage != null)
										{					
										   // A copy leaves the dragged page in place. The handler
										   // gets the page and the target index and builds the
										   // duplicate itself.
										   DuplicateTabPage(page, dest);
										}
                                }
                                else 
                                {
                                        // The moved page must come from a ClosableTab, or this
                                        // cast throws. It is removed before being inserted because
                                        // a page belongs to one control at a time. With A,B,C,
                                        // dropping A on C gives B,C,A.
                                        ClosableTab sour = (ClosableTab)(page.Parent);
                                        sour.TabPages.Remove(page);
                                        TabPages.Insert(dest, page);
                                        this.SelectedTab = page; 
					
										if(DropFinish != null)
											DropFinish(page);
                                }
                        }
                }
                
                protected override void OnDragOver(DragEventArgs drgevent)
				{
					base.OnDragDrop(drgevent);
	                if((ModifierKeys & Keys.Shift) != 0) 
	                {
	                        // Shift-dropping, do a copy
	                        drgevent.Effect = DragDropEffects.Copy;
	                }
	                else 
	                {
	                        // Plain-dropping, do a move
	                        drgevent.Effect = DragDropEffects.Move;
	                }
					
				}
        }
		/// <summary>
		/// Evenement avant la fermeture d'un onglet
		/// </summary>
		/// <param name="index">Index de l'onglet à fermer</param>
		public delegate bool OnBeforeCloseTab(int index);
		/// <summary>
		/// Evenement au droppe d'onglet d'un control à l'autre
		/// </summary>
		/// <param name="page"></param>
		public delegate void OnDropFinish(TabPage page);
		/// <summary>
		/// Evenement de duplication d'un onglet
		/// </summary>
		/// <param name="page"></param>
		/// <param name="index"></param>
		public delegate void OnDuplicateTabPage(TabPage page, int index);
}
