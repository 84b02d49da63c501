/*
 * Previews one file inside a parent panel using whichever viewer suits its extension. Pictures on
 * disk go to a PictureBox, audio and video to a Windows Media Player control, and anything else to
 * a DravolixPreviewHandler, or to a generated thumbnail when the handler cannot attach. The
 * PictureBox Tag holds the TFIC of the picture loaded from disk. Every SetFile call clears that
 * Tag first, and the rotate buttons act only while it is set, rewriting the file and reloading it.
 * The stretch toggle switches the PictureBox size mode and writes the choice back to
 * param.apercuImgEtire. Clear and Dispose release images, the handler and the player.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IxlaTra.Mobile;
using IxlaTra.Preview;
using Microsoft.Win32;
using Shell32;
using IxlaTra.Picture;
using IxlaTra.Fichier;
using AxWMPLib;

namespace MyFinder
{
	public class CApercuImage : IDisposable, IApercu
	{
        private CParam param;

        private PictureBox pictureBox;
        /// <summary>
        /// Created once in the constructor and never set back to null, so the last branch of
        /// SetFile calls it without a null check.
        /// </summary>
        private DravolixPreviewHandler previewHandler;
        /// <summary>
        /// Left null when creating or configuring the player throws; every use checks for null
        /// first.
        /// </summary>
        private AxWindowsMediaPlayer wmVideoPlayer;

        private ToolStrip toolbar;
        private ToolStripButton buttonRotateLeft;
        private ToolStripButton buttonRotateRight;
        private ToolStripButton buttonEtire;

        /// <summary>
        /// Holds the panel, the PictureBox and the toolbar; the player, the handler and the toolbar
        /// buttons are disposed separately in Dispose.
        /// </summary>
        private List<Control> controls = new List<Control>();

		public CApercuImage(Panel panelPere, CParam param)
		{
			this.param = param;

            Panel panel = new Panel();
            panel.Parent = panelPere;
            panel.Dock = DockStyle.Fill;
            panel.Visible = true;
            controls.Add(panel);

            pictureBox = new PictureBox();
            pictureBox.Name = "pbApercu";
            pictureBox.Visible = true;
            pictureBox.Dock = DockStyle.Fill;
            pictureBox.TabStop = false;
            pictureBox.Parent = panel;
            pictureBox.BackColor = Color.White;
            pictureBox.BackgroundImageLayout = ImageLayout.Center;
            pictureBox.WaitOnLoad = true;
            // With the stretch setting on, Zoom scales the image to fit while keeping its
            // proportions; otherwise CenterImage shows it at natural size, centred.
            pictureBox.SizeMode = this.param.apercuImgEtire ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.CenterImage;
            controls.Add(pictureBox);

            previewHandler = new DravolixPreviewHandler();

            // If the player cannot be created or configured, the exception is swallowed and audio
            // and video files are simply not played.
            try
            {
            	wmVideoPlayer = new AxWindowsMediaPlayer();
	            // The player is parented to panelPere, not the inner panel, so Show and Hide do
	            // not affect it; it comes forward only through BringToFront in SetFile.
	            wmVideoPlayer.Parent = panelPere;
	            wmVideoPlayer.Dock = DockStyle.Fill;
	            wmVideoPlayer.enableContextMenu = false;
	            wmVideoPlayer.settings.autoStart = false;
	            wmVideoPlayer.TabStop = false;
			}
            catch
            {
				wmVideoPlayer = null;
            }

            // The toolbar is docked at the bottom of the inner panel and stays hidden until
            // SetFile loads a picture from disk.
            toolbar = new ToolStrip();
            toolbar.GripStyle = ToolStripGripStyle.Hidden;
            toolbar.TabStop = false;
            toolbar.Dock = DockStyle.Bottom;
            toolbar.ImageScalingSize = new Size(20, 20);
            toolbar.Height = 24;
            toolbar.Name = "tbAction";
            toolbar.Parent = panel;
            controls.Add(toolbar);

            buttonRotateLeft = new ToolStripButton();
            buttonRotateLeft.CheckOnClick = false;
            buttonRotateLeft.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonRotateLeft.Image = Properties.Resources.rotate_left_icon;
            buttonRotateLeft.ImageTransparentColor = Color.Magenta;
            buttonRotateLeft.Name = "tbRotationGauche";
            buttonRotateLeft.Size = new Size(16, 16);
            buttonRotateLeft.ToolTipText = this.param._trad.Get("labRotateGauche");
			buttonRotateLeft.Click += RotationGauche_Click;
			toolbar.Items.Add(buttonRotateLeft);

			buttonRotateRight = new ToolStripButton();
            buttonRotateRight.CheckOnClick = false;
            buttonRotateRight.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonRotateRight.Image = Properties.Resources.rotate_right_icon;
            buttonRotateRight.ImageTransparentColor = Color.Magenta;
            buttonRotateRight.Name = "tbRotationDroite";
            buttonRotateRight.Size = new Size(16, 16);
            buttonRotateRight.ToolTipText = this.param._trad.Get("labRotateDroite");
            buttonRotateRight.Click += RotationDroite_Click;
            toolbar.Items.Add(buttonRotateRight);

			buttonEtire = new ToolStripButton();
            buttonEtire.CheckOnClick = true;
            // The checked state starts from the same setting as the PictureBox size mode, so the
            // button and the display agree from the start.
            buttonEtire.Checked = this.param.apercuImgEtire;
            buttonEtire.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonEtire.Image = Properties.Resources.etire;
            buttonEtire.ImageTransparentColor = Color.Magenta;
            buttonEtire.Name = "tbImageEtire";
            buttonEtire.Size = new Size(16, 16);
            buttonEtire.ToolTipText = this.param._trad.Get("labEtirer");
            buttonEtire.Click += Etire_Click;
			toolbar.Items.Add(buttonEtire);
		}

        public void Dispose()
        {
            foreach (Control control in controls)
                control.Dispose();

            // These objects are not in the controls list, so each is disposed here on its own.
            if (previewHandler != null)
                previewHandler.Dispose();
            if (wmVideoPlayer != null)
                wmVideoPlayer.Dispose();
            if (buttonEtire != null)
                buttonEtire.Dispose();
            if (buttonRotateLeft != null)
                buttonRotateLeft.Dispose();
            if (buttonRotateRight != null)
                buttonRotateRight.Dispose();
        }

		public ToolStripButton GetButton()
		{
			ToolStripButton toolStripButton1 = new ToolStripButton();
			toolStripButton1.CheckOnClick = true;
			toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButton1.Image = Properties.Resources.photo.ToBitmap();
			toolStripButton1.ImageTransparentColor = Color.White;
			toolStripButton1.Name = "tbApercuImage";
			toolStripButton1.Size = new Size(23, 34);
			toolStripButton1.Text = "";
			toolStripButton1.Tag = CApercuEx.TypeApercu.Image;
			toolStripButton1.ToolTipText = param._trad.Get("labApercuImage");
			return toolStripButton1;
		}

        public void Show()
        {
        	pictureBox.Parent.Visible = true;
        	pictureBox.Parent.BringToFront();
        }
        public void Hide()
        {
        	pictureBox.Parent.Visible = false;
        	pictureBox.Parent.SendToBack();
        }

        public void SetFile(TFIC file)
        {
			// The Tag and the toolbar are reset before choosing a branch, so a picture shown
			// earlier cannot be rotated while another kind of file is displayed.
			pictureBox.Tag = null;
            toolbar.Visible = false;
            
            // An empty extension skips all three list checks and falls through to the preview
            // handler.
            if (file.ext.Length > 0 && param.extPicture.Contains(file.ext))
            {
                // Any preview the handler had attached is unloaded before the picture is shown.
                if (previewHandler != null)
                    previewHandler.Unload();

                // The file is copied into memory and its stream is closed when the using block ends.
                // The image is then drawn from the in-memory copy, so the file is not left open for
                // Rotate to rewrite.
                using (FileStream stream = new FileStream(file.path, FileMode.Open, FileAccess.Read))
                {
                    pictureBox.Image = Image.FromStream(new MemoryStream(new BinaryReader(stream).ReadBytes((int)stream.Length)));
                    // Storing the TFIC here is what enables the rotate handlers, and the toolbar
                    // is shown only in this branch.
                    pictureBox.Tag = file;
                    toolbar.Visible = true;
                    toolbar.BringToFront();
                }
            }
            else if (file.ext.Length > 0 && param.extAudio.Contains(file.ext))
            {
                if (previewHandler != null)
                    previewHandler.Unload();

                // Any failure while assigning the URL is ignored, and the preview area keeps
                // whatever it showed before.
                try 
                {
                	if (wmVideoPlayer != null)
                	{
		                wmVideoPlayer.URL = file.path;
		                wmVideoPlayer.BringToFront();
		            }
                }
                catch
                {
                }
            }
            else if (file.ext.Length > 0 && param.extVideo.Contains(file.ext))
            {
                // The video branch does the same as the audio branch; only the extension list it
                // matches differs.
                if (previewHandler != null)
                    previewHandler.Unload();

                try 
                {
                	if (wmVideoPlayer != null)
                	{
		                wmVideoPlayer.URL = file.path;
		                wmVideoPlayer.BringToFront();
		            }
	            }
                catch
                {
                }
            }
            else if (!previewHandler.AttachPreview(pictureBox, file.path))
            {
                // Reached when the handler returns false. A thumbnail is built at the PictureBox's
                // current size on a dark-gray background, and Clear resets everything if none
                // could be made.
                DravolixPicture picture = new DravolixPicture();
                pictureBox.Image = picture.Thumbnail(file.path, pictureBox.Width, pictureBox.Height, Color.DarkGray, false);
                if (pictureBox.Image == null)
                	Clear();
                pictureBox.BringToFront();
            }
        }
        /// <summary>
        /// Loads the image straight from the device stream with validation on. The Tag stays null,
        /// so rotation is not offered for device files.
        /// </summary>
        public void SetFile(TFIC file, DravolixPocketPc pda)
        {
            Stream stream = null;

        	pictureBox.Tag = null;
            toolbar.Visible = false;

            using (stream = pda.GetStream(file.path))
            {
                if (stream != null)
	                pictureBox.Image = Image.FromStream(stream, true);
            }
        }
        /// <summary>
        /// Same as the device overload, with the stream coming from the zip entry; the toolbar
        /// stays hidden and rotation is not offered.
        /// </summary>
        public void SetFile(TFIC file, DravolixZip zip)
        {
            Stream stream = null;

        	pictureBox.Tag = null;
            toolbar.Visible = false;
            
            using (stream = zip.ExtractItemToStream(file.path))
            {
                if (stream != null)
	                pictureBox.Image = Image.FromStream(stream, true);
            }
        }

        public void Clear()
        {
            // Both images are disposed before being set to null. Setting the player's URL to an
            // empty string stops any audio or video.
            if (pictureBox.BackgroundImage != null)
            {
                pictureBox.BackgroundImage.Dispose();
                pictureBox.BackgroundImage = null;
            }
            if (pictureBox.Image != null)
            {
                pictureBox.Image.Dispose();
                pictureBox.Image = null;
            }
            if (previewHandler != null)
                previewHandler.Unload();
            if (wmVideoPlayer != null)
                wmVideoPlayer.URL = "";

            pictureBox.Tag = null;
            toolbar.Visible = false;
        }

        /// <summary>
        /// Rotate270FlipNone turns the file 90 degrees counter-clockwise on disk, and a successful
        /// rotation reloads it through SetFile. On failure, the translated message plus
        /// picture.lastError is shown for param.delayMessage.
        /// </summary>
        void RotationGauche_Click(object sender, EventArgs e)
        {
            if (pictureBox.Tag != null)
            {
            	TFIC file = (TFIC)pictureBox.Tag;
            	if (file.path.Length > 0)
				{
					DravolixPicture picture = new DravolixPicture();
					if (!picture.Rotate(file.path, RotateFlipType.Rotate270FlipNone))
						FMessageBox.Show(param._trad.Get("ErrorImageRotation") + " " + picture.lastError, param.delayMessage, MessageBoxIcon.Error);
					else
						SetFile(file);
				}
            }
        }

        /// <summary>
        /// Rotate90FlipNone turns the file 90 degrees clockwise; on success it is reloaded, and on
        /// failure the error is shown just as for the left rotation.
        /// </summary>
        void RotationDroite_Click(object sender, EventArgs e)
        {
            if (pictureBox.Tag != null)
            {
            	TFIC file = (TFIC)pictureBox.Tag;
            	if (file.path.Length > 0)
				{
					DravolixPicture picture = new DravolixPicture();
					if (!picture.Rotate(file.path, RotateFlipType.Rotate90FlipNone))
						FMessageBox.Show(param._trad.Get("ErrorImageRotation") + " " + picture.lastError, param.delayMessage, MessageBoxIcon.Error);
					else
						SetFile(file);
				}
            }
        }
        /// <summary>
        /// CheckOnClick flips Checked before Click fires, so this reads the new state. The choice
        /// is written to param so the next preview starts in the same mode, and Refresh redraws at
        /// once.
        /// </summary>
        void Etire_Click(object sender, EventArgs e)
        {
            if (buttonEtire.Checked)
            {
                pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                param.apercuImgEtire = true;
                pictureBox.Refresh();
            }
            else
            {
                pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                param.apercuImgEtire = false;
                pictureBox.Refresh();
            }
        }
	}
}
