using System;
using DravolixPluginInterface;
using Progress = DravolixPluginInterface.Utilities.Progress;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Drawing.Imaging;

namespace ApplicationPlugins
{
    [PluginAttribute(PluginType.Unknown)] 
    public class CBorderPicture : IDravolixPlugin
    {
        #region Events
        public event OnStart EventStart;
        public event OnEnd EventEnd;
        public event OnProcessing EventProcessing;
        public event OnExceptionOccurred EventExceptionOccurred;
        #endregion
        #region Variables
        private Progress progress;
        private bool cancel = false;
        private int widthBorder = 15;
        private int widthShadow = 10;   
        #endregion

        public CBorderPicture()
        {
            this.LoadConfiguration();
        }

        #region IDravolixPlugin Membres

        public string Name
        {
            get
            {
                return BorderPicture.Properties.BorderPicture.PluginName;
            }
        }

        public string Description
        {
            get
            {
                return BorderPicture.Properties.BorderPicture.PluginDescription;
            }
        }

        public string Extension
        {
            get
            {
                return BorderPicture.Properties.BorderPicture.PluginExtension;
            }
        }

        public string ExtensionDescription
        {
            get
            {
                return BorderPicture.Properties.BorderPicture.PluginExtensionDescription;
            }
        }

        public string Version
        {
            get
            {
                return BorderPicture.Properties.BorderPicture.PluginVersion;
            }
        }

        public string Author
        {
            get
            {
                return BorderPicture.Properties.BorderPicture.PluginAuthor;
            }
        }

        public ExecuteResult Execute(object param)
        {
            try
            {
                // The counters are reset here and again in DoWork, so a run always starts at zero
                // and no per-file progress is reported.
                this.progress.TotalTasks = 1;
                this.progress.TotalItems = 1;
                this.progress.CurrentTask = 0;
                this.progress.CurrentItem = 0;
                // Cleared before each run so a Cancel from an earlier run does not turn this one
                // into ExecuteResult.Cancelled. The file loop stops at the next file once it is set.
                this.cancel = false;
                // Traitement
                DoWork(param);
                if (this.cancel)
                {
                    return ExecuteResult.Cancelled;
                }
                else
                {
                    return ExecuteResult.Ok;
                }
            }
            catch (Exception exc)
            {
                // Errors from individual files are swallowed inside CreateBorder, so this handler
                // only sees failures outside it, such as a param that is not an ArrayList of
                // strings.
                if (this.EventExceptionOccurred != null)
                {
                    this.EventExceptionOccurred(this, new PluginEventArgs(this.progress, "", "Une erreur s'est produite : " + exc.Message, exc));
                }
                return ExecuteResult.Exception;
            }
        }
        /// <summary>
        /// Méthode créant la bordure
        /// </summary>
        /// <param name="file"></param>
        public void CreateBorder(string file)
        {
            SolidBrush sb = new SolidBrush(Color.White);
            Pen pencil = new Pen(Color.Gray, 2);
            Bitmap imageTransform = null;
            Graphics g = null;
            System.Drawing.Image img = null;
            try
            {
                if (File.Exists(file))
                {
                    string ext = System.IO.Path.GetExtension(file).ToUpper();
                    // get the description
                    PropertyItem[] arr = this.GetDescriptionInImage(file);
                    // load the image
                    img = this.LoadImageFromFile(file);
                    // get size
                    int width = img.Width;
                    int height = img.Height;
                    //grab image and make size larger
                    int newWidth = width + widthBorder * 2;
                    int newHeight = height + widthBorder * 2;
                    // The shadow path covers the whole enlarged canvas with 20-pixel corners, so
                    // the picture is drawn over its centre and only the frame area shows the
                    // gradient.
                    GraphicsPath boder = GetRoundedRectPath(new Rectangle(0, 0, newWidth, newHeight), 20);
                    //PATH GRADIENT BRUSH
                    PathGradientBrush pb = new PathGradientBrush(boder);
                    // With positions 0, 0.1, 1 and 1, the colour is transparent at the path edge
                    // and reaches semi-opaque grey 10% of the way toward the centre. This gives a
                    // soft shadow edge inside the white frame.
                    ColorBlend cb = new ColorBlend(4);
                    cb.Colors = new Color[] {Color.Transparent,
					   Color.FromArgb(180, Color.DimGray),
					   Color.FromArgb(180, Color.DimGray),
                       Color.FromArgb(180, Color.DimGray)
					   
					  };
                    cb.Positions = new float[] { 0.0f, 0.1f, 1f, 1f };
                    pb.InterpolationColors = cb;
                    // For a 100x80 picture and a 15-pixel border, the canvas is 130x110 and the
                    // picture sits at offset 15,15.
                    imageTransform = new Bitmap(newWidth, newHeight);
                    // The source resolution is copied so the picture keeps its physical size and
                    // DrawImage does not rescale it. Mono reports 0 dpi for an image without a
                    // density, which SetResolution refuses: the canvas then keeps its own.
                    if (img.HorizontalResolution > 0 && img.VerticalResolution > 0) imageTransform.SetResolution(img.HorizontalResolution, img.VerticalResolution);
                    g = Graphics.FromImage(imageTransform);
                    g.FillRectangle(sb, 0, 0, newWidth, newHeight);
                    g.FillPath(pb, boder);
                    g.DrawImage(img, widthBorder, widthBorder);
                    // The source is released before saving because Save overwrites the same path.
                    img.Dispose();
                    img = null;
                    // save
                    switch (ext)
                    {
                        case ".BMP":
                            imageTransform.Save(file, ImageFormat.Bmp);
                            break;
                        case ".GIF":
                            imageTransform.Save(file, ImageFormat.Gif);
                            break;
                        case ".PNG":
                            imageTransform.Save(file, ImageFormat.Png);
                            break;
                        case ".JPG":
                            // Description data read before loading is reapplied so JPEG and TIFF
                            // output keeps it. BMP, GIF and PNG are saved without it. Mono refuses
                            // every property on a new bitmap: the picture is then saved without it.
                            foreach (PropertyItem prop in arr) { try { imageTransform.SetPropertyItem(prop); } catch (NotSupportedException) { } }
                            imageTransform.Save(file, ImageFormat.Jpeg);  
                            break;
                        case ".TIF":
                        case ".TIFF":
                            foreach (PropertyItem prop in arr) { try { imageTransform.SetPropertyItem(prop); } catch (NotSupportedException) { } }
                            imageTransform.Save(file, ImageFormat.Tiff);      
                            break;
                        // Any other extension, including .JPEG, is written as JPEG under the
                        // original name.
                        default:
                            foreach (PropertyItem prop in arr) { try { imageTransform.SetPropertyItem(prop); } catch (NotSupportedException) { } }
                            imageTransform.Save(file, ImageFormat.Jpeg);
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Any failure for one file leaves that file unchanged and moves on to the next.
                if (g != null) g.Dispose();
                if (imageTransform != null) imageTransform.Dispose();
                if (img != null) img.Dispose();
                img = null;
                g = null;
                imageTransform = null;
            }
            pencil.Dispose();
            sb.Dispose();
        }

        /// <summary>
        /// The four 90-degree arcs go clockwise from the top-left corner, and AddArc joins each arc
        /// to the last with a straight edge. The radius should be at most half of each side;
        /// otherwise the arcs overlap.
        /// </summary>
        private GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            // To make the rounded rect, we start from 0,0 and go clock-wise.
            int diameter = 2 * radius;
            Rectangle arc = new Rectangle(rect.Location, new Size(diameter, diameter));
            GraphicsPath path = new GraphicsPath();
            // adding the arc automatically creates a line btw the prev/current arc.
            path.AddArc(arc, 180, 90);
            arc.X = rect.Right - diameter;
            path.AddArc(arc, 270, 90);
            arc.Y = rect.Bottom - diameter;
            path.AddArc(arc, 0, 90);
            arc.X = rect.Left;
            path.AddArc(arc, 90, 90);
            // close the shape.
            path.CloseFigure();
            return path;
        }

        public Image GetIcon()
        {
            return null;
        }

        public bool Cancel()
        {
            this.cancel = true;
            return true;
        }
        #endregion

        #region private
       

        /// <summary>
        /// Effectue le travail
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private ExecuteResult DoWork(object param)
        {
            // Valeurs passée en paramètre
            ArrayList arrPathFile = (ArrayList)param;
            // réinitialisation de la progression
            this.progress.CurrentItem = 0;
            this.progress.CurrentTask = 0;
            // TotalTasks becomes 0 here although Execute set it to 1 just before.
            this.progress.TotalTasks = 0;  
            // utilise
            foreach (string file in arrPathFile)
            {
                if (this.cancel)
                {
                    break;
                }
                this.CreateBorder(file);
            }
            return ExecuteResult.Ok;
        }
        /// <summary>
        /// Permet de charger une image sans lock le fichier
        /// </summary>
        /// <param name="fichier">chemin de l'image</param>
        /// <returns>Image</returns>
        public System.Drawing.Image LoadImageFromFile(string fichier)
        {
            FileStream fs = null;
            System.Drawing.Image img = null;
            try
            {
                // Open file for reading
                fs = new System.IO.FileStream(fichier, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // The image is made from an in-memory copy, which it keeps for its whole life.
                img = System.Drawing.Image.FromStream(new MemoryStream(new BinaryReader(fs).ReadBytes((int)fs.Length)));
            }
            catch
            {
                // A null return makes the later img.Width throw, and CreateBorder's catch then
                // skips the file.
                img = null;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
                fs = null;
            }
            return img;
        }

        /// <summary>
        /// Charge la configuration si elle éxiste
        /// </summary>
        private void LoadConfiguration()
        {
            // The settings file sits next to the plugin assembly, named after the assembly path
            // with ".Settings.xml" appended.
            string fileName = Assembly.GetExecutingAssembly().Location + ".Settings.xml";
            // Load config
            CShowMyIpConfig conf = new CShowMyIpConfig(fileName);
        }
        /// <summary>
        /// Gets a list of PropertyItems describing each property stored in the Image
        /// </summary>
        /// <param name="fileName">image file name</param>
        /// <returns>p list of property items if available</returns>
        public PropertyItem[] GetDescriptionInImage(String fileName)
        {
            PropertyItem[] propertyItemList = null;
            // Image.FromFile locks the file, so it is disposed right after the items are read and
            // the later overwrite can proceed.
            using (Image image = Image.FromFile(fileName))
            {
                propertyItemList = image.PropertyItems;
            }
            return propertyItemList;
        }

        #endregion
    }
}
