using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace IxlaTra.Picture
{
	/// <summary>
	/// Classe contenant des fonctions de manipulation d'image
	/// </summary>
	public class DravolixPicture
	{
		/// <summary>
		/// message de la derniere erreur
		/// </summary>
		public string lastError = "";

		/// <summary>
		/// Constructor.
		/// </summary>
		public DravolixPicture()
		{
		}

		/// <summary>
		/// Lit les metadonnees d'une image
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public PropertyItem[] GetDescriptionInImage(string	fileName)
		{
			PropertyItem[] retVal = null;

			// Image.FromFile locks the file until disposed; the using block releases it so
			// SaveImage can overwrite the same path.
			using (Image	imgPhotograph = Image.FromFile(fileName))
			{
				// The items are read before disposal so they can be reapplied to a different Image
				// when saving.
				retVal = imgPhotograph.PropertyItems;	
			}

			return retVal;
		}

		/// <summary>
		/// Charge un fichier image
		/// </summary>
		/// <param name="fichier"></param>
		/// <returns></returns>
		public System.Drawing.Image	LoadImageFromFile(string fichier)
		{
			FileStream	fic = null;
			System.Drawing.Image	image = null;

			try
			{
				// The stream is opened read-only and closed in finally, so the file is not left
				// locked once the image is loaded.
				fic = new FileStream(fichier, FileMode.Open, FileAccess.Read);
				image = System.Drawing.Image.FromStream(new MemoryStream(new BinaryReader(fic).ReadBytes((int)fic.Length)));
			}
			catch
			{
				// Any load failure yields null rather than an exception; callers test for null.
				image = null;
			}
			finally
			{
				// The file stream is closed right after loading; the returned Image keeps its own
				// in-memory copy of the data.
				if (fic != null) fic.Close();
				fic = null;
			}
			return image;
		}

		/// <summary>
		/// Sauvegarde une image
		/// </summary>
		/// <param name="fichier"></param>
		/// <param name="image"></param>
		public bool SaveImage(string fichier, System.Drawing.Image image)
		{
			bool							retVal = false;
			// Metadata is read from the file still on disk, before it is overwritten, so JPEG and
			// TIFF saves can carry it over.
			PropertyItem[]		metaData = File.Exists(fichier) ? GetDescriptionInImage(fichier) : new PropertyItem[0];

			try
			{
				// Case is folded so ".jpg" and ".JPG" both match; ".jpeg" and ".tiff" are not
				// listed and fall to the default branch.
				string					ext = Path.GetExtension(fichier).ToUpper();
				
				switch (ext)
				{
					case ".BMP": // bitmap
						image.Save(fichier, ImageFormat.Bmp);
						break;
					case ".GIF": // gif
						image.Save(fichier, ImageFormat.Gif);
						break;
					case ".PNG": // png
						image.Save(fichier, ImageFormat.Png);
						break;
					case ".JPG": // jpg
						foreach(PropertyItem	item in metaData)
							image.SetPropertyItem(item);
						image.Save(fichier, ImageFormat.Jpeg);
						break;
					case ".TIF": // tif
						foreach(PropertyItem	item in metaData)
							image.SetPropertyItem(item);
						image.Save(fichier, ImageFormat.Tiff);
						break;
					// Any other extension is written as JPEG with the old metadata restored,
					// whatever the file name says.
					default:
						foreach(PropertyItem	item in metaData)
							image.SetPropertyItem(item);
						image.Save(fichier, ImageFormat.Jpeg);
						break;
				}
				// Returns true only when Save completed; any exception, including failing to
				// restore a property item, leaves false.
				retVal = true;
			}
			catch
			{
				;
			}
			return retVal;
		}

		/// <summary>
		/// Effectue une rotation d'une image
		/// </summary>
		/// <param name="file">fichier image</param>
		/// <param name="rotatefliptype">type de rotation (voir classe RotateFlipType)</param>
		/// <returns></returns>
		public bool Rotate(String	file, RotateFlipType  rotatefliptype)
		{
			bool											retVal = false;
			System.Drawing.Image     image = null;

			this.lastError = "";
			try
			{
				//Recuperation de l'Image
				image = LoadImageFromFile(file);

				// A file that could not be loaded returns false without touching lastError.
				if (image != null)
				{
					//Changement de l'orientation
					image.RotateFlip(rotatefliptype);

					//Sauvegarde de l'image
					bool saved = SaveImage(file, image);
					// The result of SaveImage is returned, so true means the file was written.
					if (!saved)
						this.lastError = "Impossible de sauvegarder l'image";
					image.Dispose();
					image = null;
					retVal = saved;
				}
			}
			catch (System.Exception ex)
			{
				this.lastError = ex.Message;
				retVal = false;
			}
			finally
			{
				if (image != null)
					image.Dispose();
				image = null;
			}
			return retVal;
		}


		/// <summary>
		/// Le miniature du fichier indique
		/// </summary>
		/// <param name="fileName">fichier à miniaturiser</param>
		/// <param name="imgWidth">Largeur en largeur (en pixel)</param>
		/// <param name="imgHeight">Hauteur en hauteur (en pixel)</param>
		/// <param name="penColor">couleur de la bordure</param>
		/// <param name="border">dessine une bordure si true</param>
		/// <returns></returns>
		public System.Drawing.Image Thumbnail(string fileName, int imgWidth, int imgHeight, Color penColor, bool border)
		{
			Bitmap bmp = null;

			try
			{
				FileThumbnail	fileThumb = new FileThumbnail(fileName, imgWidth, imgHeight);

				bmp = fileThumb.Thumbnail;
			}
			catch
			{
			}

			// If the file thumbnail cannot be produced, a blank bitmap of the target size is
			// framed instead, so callers always get an image.
			if (bmp == null)
				bmp = new Bitmap(imgWidth, imgHeight);
			return Thumbnail(bmp, imgWidth, imgHeight, penColor, border);
		}

		/// <summary>
		/// Le miniature d'une image
		/// </summary>
		/// <param name="bmp">image source</param>
		/// <param name="imgWidth">Largeur en largeur (en pixel)</param>
		/// <param name="imgHeight">Hauteur en hauteur (en pixel)</param>
		/// <param name="penColor">couleur de la bordure</param>
		/// <param name="border">dessine une bordure si true</param>
		/// <returns></returns>
		public System.Drawing.Image Thumbnail(System.Drawing.Bitmap bmp,	int imgWidth, int imgHeight, Color penColor, bool border)
		{
			// The result is always imgWidth x imgHeight; the source is letterboxed inside it.
			Bitmap				miniature = new Bitmap(imgWidth, imgHeight);
			Graphics			gfx = Graphics.FromImage(miniature);

			//Détermination des données de la miniature
			int				miniWidth = imgWidth;																			//Largeur voulue
			int				miniHeight = imgHeight;																		//Hauteur voulue

			if (bmp.Width > bmp.Height)
			{																																//Si l'image est au format paysage
				// Landscape keeps the full width and scales the height, e.g. 800x600 into 100x100
				// gives 100x75.
				miniHeight = (int)(((float)bmp.Height / (float)bmp.Width) * (float)miniWidth);	//Reduire la hauteur
			}
			else if (bmp.Width < bmp.Height)
			{																																//Si l'image est au format portrait
				// Portrait keeps the full height and scales the width, e.g. 600x800 into 100x100
				// gives 75x100.
				miniWidth = (int)(((float)bmp.Width / (float)bmp.Height) * (float)miniHeight); //Reduire la largeur
			}
			// Small sources are never enlarged: each side is capped at the source size.
			if (bmp.Width < miniWidth)
				miniWidth = bmp.Width;
			if (bmp.Height < miniHeight)
				miniHeight = bmp.Height;

			// The picture is inset by this many pixels on each side, so the drawn area is 8 pixels
			// smaller in each dimension than miniWidth/miniHeight.
			int		bordureSize = 4;
			// Centres the picture; with 100x100 and 100x75 this gives xStart 0, yStart 13.
			int		xStart = (int)((imgWidth / 2) - (miniWidth / 2));															//Position sur l'axe des X
			int		yStart = (int)((imgHeight / 2) - (miniHeight / 2));													//Position sur l'axe des Y	
						
			//Parametres de la fonction GFX - pour une meilleure qualité
			gfx.PixelOffsetMode = PixelOffsetMode.HighSpeed;
			gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
				
			//Dessin de l'image
			gfx.DrawImage(bmp,	xStart + bordureSize, yStart + bordureSize, 
													miniWidth - bordureSize - bordureSize, 
													miniHeight - bordureSize - bordureSize);
			if (border)
			{
				Pen						dessin = new Pen(penColor, 1);	//Fonction de dessin
				//Presentation de la miniature
				gfx.DrawRectangle(dessin, 0, 0, imgWidth-1, imgHeight-1);		//Dessine la bordure

				dessin.Dispose();
			}

			//Dispose
			bmp.Dispose();
			gfx.Dispose();

			return miniature;
		}

		/// <summary>
		/// modofier la luminosité d'un image
		/// </summary>
		/// <param name="value"></param>
		public bool Brightness(string fichier, int value)
		{
			bool	retVal = false;
			Image	img = this.LoadImageFromFile(fichier);

			if (img != null)
			{
				// The loaded image is replaced by the new bitmap returned by Brightness(Image,
				// int).
				img = this.Brightness(img, value);
				retVal = SaveImage(fichier, img);
			}
			return retVal;
		}

		/// <summary>
		/// Modifier la luminosité de l'image
		/// </summary>
		/// <param name="image"></param>
		/// <param name="valeur"></param>
		/// <returns></returns>
		public unsafe Image Brightness(Image image, int valeur)
		{
			int	w = image.Width;
			int h = image.Height;
			
			Image img = image; 
			// Copies into a new Bitmap so the original Image is left unchanged and LockBits gets a
			// 24bpp RGB buffer.
			Bitmap image1 = new Bitmap(img, w, h);
			
			//
			//LockBits : Locks a Bitmap into system memory
			//
			//
			//   image1 = the bitmap to lock into system memory
			//   new Rectangle(0, 0, w, h) = The portion of the Bitmap to lock
			//   ImageLockMode.ReadWrite = Access level to read/write pixel data 
			//   PixelFormat.Format24bppRgb = Pixelformat 24 bit per pixel, 8 bit for R, G and B respectively, in this sequenz
			//   output = receives the Bitmap data
			//                     
			BitmapData output = image1.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			int s1 = output.Stride;
			IntPtr p1 = output.Scan0;
			byte* pix1 = (byte*)(void*)p1;
			//s1 provides the actual stride or the width of an image in memory, which may include padding. 
			//In addition, s1 can be positive or negative, depending on whether the bitmap is a 
			//bottom-up or top-down image. The scan0 value points to the memory address of the first line of
			//image data when s1 is positive, or the memory address of the last line of image data when s1
			//is negative. The PixelFormat property of the Bitmap must be an integral format to call the LockBits method. 
			
			int offsetA = s1 - w * 3;
			// Only the 3 colour bytes per pixel are adjusted; the stride padding after them is
			// skipped.
			int lineByte = w * 3;
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < lineByte; x++)             
				{
					// Every B, G and R byte gets the same offset, clamped to 0..255; for example
					// 250 + 10 becomes 255.
					int myval = *pix1 + valeur;
					if(myval>255)
						myval=255;
					if(myval<0)
						myval=0;
					*pix1=(byte) myval;
					pix1++;
				}
				pix1 += offsetA;
			}
			image1.UnlockBits(output);
			//
			//UnlockBits:Unlocks this Bitmap from system memory.
			//
			return image1;
		}

		/// <summary>
		/// Sert à changer le contraste d'une image
		/// </summary>
		/// <param name="fichier"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool Contrast(string fichier, int value)
		{
			bool	retVal = false;
			Image	img = this.LoadImageFromFile(fichier);

			if (img != null)
			{
				img = this.Contrast(img, value);
				retVal = SaveImage(fichier, img);
			}
			return retVal;
		}

		/// <summary>
		/// Modifier le contraste de l'image
		/// </summary>
		/// <param name="image"></param>
		/// <param name="nContrast">-100/100</param>
		/// <returns></returns>
		public unsafe Image Contrast(Image image, int nContrast)
		{
			// Values outside -100..100 return the input image unchanged rather than a copy.
			if (nContrast < -100) 
				return image;
			if (nContrast > 100) 
				return image;

			int w = image.Width;
			int h = image.Height;
			
			Image img = image; 
			Bitmap image1 = new Bitmap(img, w, h);

			// Contrast factor is squared: +100 gives 4x, 0 gives 1x, -100 gives 0 (all channels
			// become mid-grey 127).
			double pixel = 0, contrast = (100.0+nContrast)/100.0;
			contrast *= contrast;
			int red, green, blue;
        
			BitmapData bmData = image1.LockBits(new Rectangle(0, 0, image1.Width, image1.Height), 
				ImageLockMode.ReadWrite, 
				PixelFormat.Format24bppRgb);
			int stride = bmData.Stride;
			IntPtr Scan0 = bmData.Scan0;

			byte* p = (byte*)(void*)Scan0;

			int nOffset = stride - image1.Width*3;

			for(int y=0;y < image1.Height;++y)
			{
				for(int x=0; x < image1.Width; ++x )
				{
					// Format24bppRgb stores bytes in B, G, R order, so red is at offset 2.
					blue = *(p);
					green = *(p + 1);
					red = *(p + 2);

					// Each channel is centred on 0.5, scaled and restored; e.g. red 200 at factor
					// 4 gives about 1.0*255 clamped to 255.
					pixel = red/255.0;
					pixel -= 0.5;
					pixel *= contrast;
					pixel += 0.5;
					pixel *= 255;
					if (pixel < 0) 
						pixel = 0;
					if (pixel > 255) 
						pixel = 255;
					*(p + 2) = (byte)pixel;

					pixel = green /255.0;
					pixel -= 0.5;
                    pixel *= contrast;
					pixel += 0.5;
					pixel *= 255;
					if (pixel < 0) pixel = 0;
					if (pixel > 255) pixel = 255;
					*(p + 1) = (byte)pixel;

					pixel = blue /255.0;
					pixel -= 0.5;
					pixel *= contrast;
					pixel += 0.5;
					pixel *= 255;
					if (pixel < 0) 
						pixel = 0;
					if (pixel > 255) 
						pixel = 255;
					*p = (byte)pixel;

					p += 3;
				}
				// Skips the padding bytes at the end of each row so p starts the next row.
				p += nOffset;
			}

			image1.UnlockBits(bmData);

			return image1;
		}
	}
}
