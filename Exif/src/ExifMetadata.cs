/*
 * Loads an image through System.Drawing and turns a fixed set of Exif and TIFF tags into readable
 * text. The ExifMetadata constructor opens the file. For each tag it reads, it sets a
 * MetadataDetail's id and label, fetches the PropertyItem by that id, stores its bytes and type
 * code, and builds a display string: a number, an unreduced rational, ASCII text or a named code.
 * Each tag has its own try/catch, so an absent or too-short tag leaves only that entry partly
 * filled, or for some tags sets a default text, while the rest go on. Blocks run in source order,
 * and the ReferenceBlackWhite fallback reads the PhotometricInterpretation result, so that order
 * matters.
 */
#region Using directives

using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;

#endregion

namespace Exif
{
	/// <summary>
	/// Results are exposed as public MetadataDetail fields, and the constructor fills them in one
	/// pass over the opened image, so a new instance is needed for each file.
	/// </summary>
	public class ExifMetadata
	{
		/// <summary>
		/// A plain holder for one tag. Hex is the id passed to GetPropertyItem, Nom the label set
		/// alongside it, RawValue the bytes of PropertyItem.Value and DisplayValue the text the
		/// constructor builds from them. Its only logic is the Type property's mapping from code to
		/// label.
		/// </summary>
		public class MetadataDetail
		{
			public int Hex;                 // metadata hex value
			public string Nom;                      // metadata short name
			/// <summary>
			/// Stays null when a tag is absent, because GetPropertyItem throws before this is
			/// assigned; readers should check for null before indexing it.
			/// </summary>
			public byte[] RawValue;        // byte array from .net
			/// <summary>
			/// Null for absent tags, except where the constructor's catch assigns a default: width,
			/// height, both resolutions, ReferenceBlackWhite for two photometric cases,
			/// CustomRendered, SceneCaptureType, Contrast, Saturation and Sharpness.
			/// </summary>
			public string DisplayValue;    // formatted value for end-user
			/// <summary>
			/// Starts at 0 and stays 0 for tags whose block never sets Type, such as the
			/// rational-valued ones, so reading Type for them gives the default label.
			/// </summary>
			private int _Type;
			/// <summary>
			/// Stored as a number but exposed as a string in both directions. The setter takes the
			/// decimal text of PropertyItem.Type, and the getter returns a French label, not that
			/// text; for example, setting "3" and reading it back gives "Entier de 16 bits".
			/// </summary>
			public string Type
			{
				get
				{
					// Codes 1 to 10 each have a label. Code 0, meaning never set, and any code
					// above 10 fall to the default. Codes 6 and 8 share a label, and code 7 shares
					// its label with the default.
					switch (_Type)
					{
						case 1:
							return "Octet";  //BYTE
						case 2:
							return "Tableau d'objets Byte codés en ASCII"; //ASCII
						case 3:
							return "Entier de 16 bits"; //SHORT
						case 4:
							return "Entier de 32 bits"; //LONG
						case 5:
							return "Tableau de deux objets Byte représentant un nombre rationnel"; //RATIONAL
						case 6:
							return "Non utilisé"; //SBYTE
						case 7:
							return "Indéfini"; //UNDEFINED
						case 8:
							return "Non utilisé"; //SSHORT
						case 9:
							return "SLong"; //SLONG
						case 10:
							return "SRational"; //SRATIONAL
						default:
							return "Indéfini"; //NULL
					}
				}
				set{
					// Int32.Parse throws FormatException on text that is not a number. In the
					// constructor every caller passes PropertyItem.Type.ToString(), the decimal
					// digits of a short, and any exception here would land in that tag's catch.
					_Type = Int32.Parse(value);
				}
			}
		}

		/// <summary>
		/// All detail objects are created at field initialization, before the constructor body
		/// runs, so none of these fields is null when a tag is missing; only their members keep
		/// default values.
		/// </summary>
		public MetadataDetail ExifOffset = new MetadataDetail();                                    // offset from Exif IFD
		public MetadataDetail GPSInfo = new MetadataDetail();                                       // offset from Exif IFD                                                                  
		public MetadataDetail InteroperabilityOffset = new MetadataDetail();                        // offset from Exif IFD
		public MetadataDetail ImageWidth = new MetadataDetail();                                    // int16 from Exif IFD                                                                  
		public MetadataDetail ImageLength = new MetadataDetail();                                   // int16 from Exif IFD 
		public MetadataDetail BitsPerSample = new MetadataDetail();                                 // int16[3] from Exif IFD
		public MetadataDetail Compression = new MetadataDetail();                                   // int16 from Exif IFD
		public MetadataDetail PhotometricInterpretation = new MetadataDetail();                     // int16 from Exif IFD
		public MetadataDetail Orientation = new MetadataDetail();                                   // int16 from Exif IFD
		public MetadataDetail SamplesPerPixel = new MetadataDetail();                               // int16 from Exif IFD
		public MetadataDetail PlanarConfiguration = new MetadataDetail();                           // int16 from Exif IFD
		public MetadataDetail YCbCrSubSampling = new MetadataDetail();                              // int2ru from Exif IFD
		public MetadataDetail YCbCrPositioning = new MetadataDetail();                              // int16 from Exif IFD
		public MetadataDetail XResolution = new MetadataDetail();                                   // XResolution from Exif IFD
		public MetadataDetail YResolution = new MetadataDetail();                                   // YResolution from Exif IFD
		public MetadataDetail ResolutionUnit = new MetadataDetail();                                // int16 from Exif IFD
		public MetadataDetail StripOffsets = new MetadataDetail();                                  // int16 from Exif IFD
		public MetadataDetail RowsPerStrip = new MetadataDetail();                                  // int2ru from Exif IFD
		public MetadataDetail StripByteCounts = new MetadataDetail();                               // int32 from Exif IFD
		public MetadataDetail JPEGInterchangeFormat = new MetadataDetail();                         // int16 from Exif IFD
		public MetadataDetail JPEGInterchangeFormatLength = new MetadataDetail();                   // int16 from Exif IFD
		public MetadataDetail TransferFunction = new MetadataDetail();                              // int16*3*256 from Exif IFD
		public MetadataDetail WhitePoint = new MetadataDetail();                                    // int32 from Exif IFD
		public MetadataDetail PrimaryChromaticities = new MetadataDetail();                         // int32 from Exif IFD
		public MetadataDetail YCbCrCoefficients = new MetadataDetail();                             // int32 from Exif IFD
		public MetadataDetail ReferenceBlackWhite = new MetadataDetail();                           // int2ru from Exif IFD
		public MetadataDetail DateTime = new MetadataDetail();                                      // string from Exif IFD
		public MetadataDetail ImageDescription = new MetadataDetail();                              // string from Exif IFD
		public MetadataDetail Make = new MetadataDetail();                                          // string from Exif IFD
		public MetadataDetail Model = new MetadataDetail();                                         // string from Exif IFD
		public MetadataDetail Software = new MetadataDetail();                                      // string from Exif IFD
		public MetadataDetail Artist = new MetadataDetail();                                        // string from Exif IFD
		public MetadataDetail Copyright = new MetadataDetail();                                     // string from Exif IFD
		public MetadataDetail ExifVersion = new MetadataDetail();                                   // undefined 7 byte from Exif IFD
		public MetadataDetail FlashPixVersion = new MetadataDetail();                               // undefined 7 byte from Exif IFD
		public MetadataDetail ColorSpace = new MetadataDetail();                                    // int16 from Exif IFD
		public MetadataDetail PixelXDimension = new MetadataDetail();                               // int16 from Exif IFD
		public MetadataDetail PixelYDimension = new MetadataDetail();                               // int16 from Exif IFD
		public MetadataDetail ComponentsConfiguration = new MetadataDetail();                       // int8[4] from Exif IFD
		public MetadataDetail CompressedBitsPerPixel = new MetadataDetail();                        // int2ru from Exif IFD
		public MetadataDetail MakerNote = new MetadataDetail();                                     // undefined from Exif IFD
		public MetadataDetail UserComment = new MetadataDetail();                                   // undefined from Exif IFD
		public MetadataDetail DateTimeOriginal = new MetadataDetail();                              // string from Exif IFD
		public MetadataDetail DateTimeDigitized = new MetadataDetail();                             // string from Exif IFD
		public MetadataDetail SubsecTime = new MetadataDetail();                                    // string from Exif IFD
		public MetadataDetail SubsecTimeOriginal = new MetadataDetail();                            // string from Exif IFD
		public MetadataDetail SubsecTimeDigitized = new MetadataDetail();                           // string from Exif IFD
		public MetadataDetail ExposureTime = new MetadataDetail();                                  // int2ru from Exif IFD
		public MetadataDetail FNumber = new MetadataDetail();                                       // int2ru from Exif IFD
		public MetadataDetail ExposureProgram = new MetadataDetail();                               // int16 from Exif IFD
		public MetadataDetail SpectralSensitivity = new MetadataDetail();                           // string from Exif IFD
		public MetadataDetail ISOSpeedRatings = new MetadataDetail();                               // int16 from Exif IFD
		public MetadataDetail OECF = new MetadataDetail();                                          // undefined from Exif IFD
		public MetadataDetail ShutterSpeedValue = new MetadataDetail();                             // int2rs from Exif IFD
		public MetadataDetail ApertureValue = new MetadataDetail();                                 // int2ru from Exif IFD
		public MetadataDetail BrightnessValue = new MetadataDetail();                               // int2rs from Exif IFD
		public MetadataDetail ExposureBiasValue = new MetadataDetail();                             // int2rs from Exif IFD
		public MetadataDetail MaxApertureValue = new MetadataDetail();                              // int2ru from Exif IFD
		public MetadataDetail SubjectDistance = new MetadataDetail();                               // int2ru from Exif IFD
		public MetadataDetail MeteringMode = new MetadataDetail();                                  // int16 from Exif IFD
		public MetadataDetail LightSource = new MetadataDetail();                                   // int16 from Exif IFD
		public MetadataDetail Flash = new MetadataDetail();                                         // int16 from Exif IFD
		public MetadataDetail SubjectArea = new MetadataDetail();                                   // int2ru from Exif IFD
		public MetadataDetail FocalLength = new MetadataDetail();                                   // int2ru from Exif IFD
		public MetadataDetail FlashEnergy = new MetadataDetail();                                   // int2ru from Exif IFD
		public MetadataDetail SpatialFrequencyResponse = new MetadataDetail();                      // undefined from Exif IFD
		public MetadataDetail FocalPlaneXResolution = new MetadataDetail();                         // int2ru from Exif IFD
		public MetadataDetail FocalPlaneYResolution = new MetadataDetail();                         // int2ru from Exif IFD
		public MetadataDetail FocalPlaneResolutionUnit = new MetadataDetail();                      // int16 from Exif IFD
		public MetadataDetail SubjectLocation = new MetadataDetail();                               // int16 from Exif IFD
		public MetadataDetail ExposureIndex = new MetadataDetail();                                 // int2ru from Exif IFD
		public MetadataDetail SensingMethod = new MetadataDetail();                                 // int16 from Exif IFD
		public MetadataDetail FileSource = new MetadataDetail();                                    // undefined from Exif IFD
		public MetadataDetail SceneType = new MetadataDetail();                                     // undefined from Exif IFD
		public MetadataDetail CFAPattern = new MetadataDetail();                                    // undefined from Exif IFD
		public MetadataDetail CustomRendered = new MetadataDetail();                                // int16 from Exif IFD
		public MetadataDetail ExposureMode = new MetadataDetail();                                  // int16 from Exif IFD
		public MetadataDetail WhiteBalance = new MetadataDetail();                                  // int16 from Exif IFD
		public MetadataDetail DigitalZoomRatio = new MetadataDetail();                              // int2ru from Exif IFD
		public MetadataDetail FocalLengthIn35mmFilm = new MetadataDetail();                         // int16 from Exif IFD
		public MetadataDetail SceneCaptureType = new MetadataDetail();                              // int16 from Exif IFD
		public MetadataDetail GainControl = new MetadataDetail();                                   // int2ru from Exif IFD
		public MetadataDetail Contrast = new MetadataDetail();                                      // int16 from Exif IFD
		public MetadataDetail Saturation = new MetadataDetail();                                    // int16 from Exif IFD
		public MetadataDetail Sharpness = new MetadataDetail();                                     // int16 from Exif IFD
		public MetadataDetail DeviceSettingDescription = new MetadataDetail();                      // undefined from Exif IFD
		public MetadataDetail SubjectDistanceRange = new MetadataDetail();                          // int16 from Exif IFD
		public MetadataDetail ImageUniqueID = new MetadataDetail();                                 // string from Exif IFD

		/// <summary>
		/// Reads each known tag from the file one by one. GDI+ GetPropertyItem throws
		/// ArgumentException when a tag is absent (Mono's libgdiplus a plain Exception), so each
		/// tag has its own try/catch. One missing tag only leaves that entry unfilled and does
		/// not stop the rest. Exceptions from
		/// Image.FromFile (missing file, unreadable image) are not caught here and reach the
		/// caller.
		/// </summary>
		public ExifMetadata(string PhotoName)
		{
			// Image.FromFile keeps the file open until img.Dispose at the end of this constructor.
			// Each tag block catches its own exceptions, so control normally reaches that call; a
			// failure in FromFile itself happens before any field is touched.
			Image img = Image.FromFile(PhotoName);

			// One encoder serves every text tag. GetString decodes every byte of the array, so a
			// terminating zero byte stays in the result as a '\0' character, and bytes above 127
			// come out as '?'.
			ASCIIEncoding ascii = new System.Text.ASCIIEncoding();

			// The offset of Exif IFD
			try {
				// Nom and Hex are set before the lookup, so they are filled even when the tag is
				// missing. Every block below follows this order, which lets a caller see which id
				// was tried for an empty entry.
				ExifOffset.Nom = "Exif IFD";
				ExifOffset.Hex = 0x8769;
				// GetPropertyItem is called again for Type and for the display value. Each call
				// repeats the lookup for the same id, so RawValue, Type and the decoded text all
				// describe the same tag.
				ExifOffset.RawValue = img.GetPropertyItem(ExifOffset.Hex).Value;
				ExifOffset.Type = img.GetPropertyItem(ExifOffset.Hex).Type.ToString();
				// Reads an unsigned 32-bit offset from the first four bytes in machine byte order;
				// on a little-endian machine, bytes 26, 1, 0, 0 give 26 + 256 = 282. If fewer than
				// four bytes are present, ToUInt32 throws after RawValue and Type are already set,
				// leaving DisplayValue null.
				ExifOffset.DisplayValue = BitConverter.ToUInt32(img.GetPropertyItem(ExifOffset.Hex).Value, 0).ToString();

			} catch (Exception) { ; }

			// The offset of GPS IFD
			try {
				GPSInfo.Nom = "GPS Info";
				GPSInfo.Hex = 0x8825;
				GPSInfo.RawValue = img.GetPropertyItem(GPSInfo.Hex).Value;
				GPSInfo.Type = img.GetPropertyItem(GPSInfo.Hex).Type.ToString();
				// Only the offset of the GPS directory is shown. None of the GPS tags inside that
				// directory are read by this class.
				GPSInfo.DisplayValue = BitConverter.ToUInt32(img.GetPropertyItem(GPSInfo.Hex).Value, 0).ToString();

			} catch (Exception) { ; }
			
			// The offset of Interoperability IFD
			try {
				InteroperabilityOffset.Nom = "Interoperability IFD";
				InteroperabilityOffset.Hex = 0xA005;
				InteroperabilityOffset.RawValue = img.GetPropertyItem(InteroperabilityOffset.Hex).Value;
				InteroperabilityOffset.Type = img.GetPropertyItem(InteroperabilityOffset.Hex).Type.ToString();
				// Same decoding as the Exif offset. With fewer than four bytes the entry keeps
				// RawValue and Type but no display text.
				InteroperabilityOffset.DisplayValue = BitConverter.ToUInt32(img.GetPropertyItem(InteroperabilityOffset.Hex).Value, 0).ToString();

			} catch (Exception) { ; }
			
			// Image width
			try {
				ImageWidth.Nom = "ImageWidth";
				ImageWidth.Hex = 0x100;
				ImageWidth.RawValue = img.GetPropertyItem(ImageWidth.Hex).Value;
				ImageWidth.Type = img.GetPropertyItem(ImageWidth.Hex).Type.ToString();
				// A four-byte read; on a little-endian machine, bytes 0x80, 0x07, 0, 0 give 1920.
				// If the tag holds only two bytes, ToUInt32 throws and the catch below uses
				// img.Width instead.
				ImageWidth.DisplayValue = BitConverter.ToUInt32(img.GetPropertyItem(ImageWidth.Hex).Value, 0).ToString();

			} catch (Exception) { 
					// The fallback uses the decoded image's pixel width, so DisplayValue is filled
					// whether or not the tag exists, while RawValue stays null when it is absent.
					ImageWidth.DisplayValue = img.Width.ToString();
			}

			// Image Height
			try {
				ImageLength.Nom = "ImageLength";
				ImageLength.Hex = 0x101;
				ImageLength.RawValue = img.GetPropertyItem(ImageLength.Hex).Value;
				ImageLength.Type = img.GetPropertyItem(ImageLength.Hex).Type.ToString();
				// Same four-byte read as ImageWidth. A shorter value throws and falls back to the
				// image's pixel height below.
				ImageLength.DisplayValue = BitConverter.ToUInt32(img.GetPropertyItem(ImageLength.Hex).Value, 0).ToString();

				} catch (Exception) { 
						// Pixel height of the loaded image, used both when the tag is missing and
						// when its bytes are too short to read.
						ImageLength.DisplayValue = img.Height.ToString();
				}

			// Number of bits per component
			try {
				BitsPerSample.Nom = "BitsPerSample";
				BitsPerSample.Hex = 0x102;
				BitsPerSample.RawValue = img.GetPropertyItem(BitsPerSample.Hex).Value;
				BitsPerSample.Type = img.GetPropertyItem(BitsPerSample.Hex).Type.ToString();
				// Only the first 16-bit entry is shown, even when the tag lists one count per
				// component; bytes 8, 0, 8, 0, 8, 0 give "8".
				BitsPerSample.DisplayValue = BitConverter.ToUInt16(img.GetPropertyItem(BitsPerSample.Hex).Value, 0).ToString();

			} catch (Exception) { ; }

			// Compression scheme
			try {
				Compression.Nom = "Compression";
				Compression.Hex = 0x103;
				Compression.RawValue = img.GetPropertyItem(Compression.Hex).Value;
				Compression.Type = img.GetPropertyItem(Compression.Hex).Type.ToString();
				// Decodes from the RawValue just stored rather than doing another lookup. Only
				// codes 1 and 6 have names; 0 and every other code show "reserved".
				UInt16 Value = BitConverter.ToUInt16(Compression.RawValue, 0);

				switch(Value)
				{
					case 1:
						Compression.DisplayValue = "uncompressed";
						break;
					case 6:
						Compression.DisplayValue = "JPEG";
						break;
					default:
						Compression.DisplayValue = "reserved";
						break;
				}

			} catch (Exception) { ; }

			// Pixel composition
			try {
				PhotometricInterpretation.Nom = "PhotometricInterpretation";
				PhotometricInterpretation.Hex = 0x106;
				PhotometricInterpretation.RawValue = img.GetPropertyItem(PhotometricInterpretation.Hex).Value;
				PhotometricInterpretation.Type = img.GetPropertyItem(PhotometricInterpretation.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(PhotometricInterpretation.RawValue, 0);

				// Only codes 2 and 6 have names; any other code shows "reserved".
				switch(Value)
				{
					case 2:
						// ReferenceBlackWhite's catch compares DisplayValue with this exact
						// string, so changing the label also stops that fallback from firing.
						PhotometricInterpretation.DisplayValue = "RBG";
						break;

					case 6:
						// Also compared verbatim by the ReferenceBlackWhite fallback, which picks
						// its YCbCr default from it.
						PhotometricInterpretation.DisplayValue = "YCbCr";
						break;
					default:
						PhotometricInterpretation.DisplayValue = "reserved";
						break;
				}

			} catch (Exception) { ; }

			// Image orientation viewed in terms of rows and columns
			try {
				Orientation.Nom = "Orientation";
				Orientation.Hex = 0x112;
				Orientation.RawValue = img.GetPropertyItem(Orientation.Hex).Value;
				Orientation.Type = img.GetPropertyItem(Orientation.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(Orientation.RawValue, 0);

				// Codes 1 to 8 each describe where row 0 and column 0 of the stored image lie when
				// viewed. Code 0 and any code above 8 show "reserved".
				switch(Value)
				{
					case 1:
						Orientation.DisplayValue = "The 0th row is at the visual top of the image, and the 0th column is the visual left-hand side.";
						break;
					
					case 2:
						Orientation.DisplayValue = "The 0th row is at the visual top of the image, and the 0th column is the visual right-hand side.";
						break;					
					
					case 3:
						Orientation.DisplayValue = "The 0th row is at the visual bottom of the image, and the 0th column is the visual right-hand side.";
						break;						
					
					case 4:
						Orientation.DisplayValue = "The 0th row is at the visual bottom of the image, and the 0th column is the visual left-hand side.";
						break;
					
					case 5:
						Orientation.DisplayValue = "The 0th row is the visual left-hand side of the image, and the 0th column is the visual top.";
						break;					
					
					case 6:
						Orientation.DisplayValue = "The 0th row is the visual right-hand side of the image, and the 0th column is the visual top.";
						break;					
					
					case 7:
						Orientation.DisplayValue = "The 0th row is the visual right-hand side of the image, and the 0th column is the visual bottom.";
						break;				
					
					case 8:
						Orientation.DisplayValue = "The 0th row is the visual left-hand side of the image, and the 0th column is the visual bottom.";
						break;
					
					default:
						Orientation.DisplayValue = "reserved";
						break;
				}

			} catch (Exception) { ; }

			// Number of color components per pixels
			try {
				SamplesPerPixel.Nom = "SamplesPerPixel";
				SamplesPerPixel.Hex = 0x115;
				SamplesPerPixel.RawValue = img.GetPropertyItem(SamplesPerPixel.Hex).Value;
				SamplesPerPixel.Type = img.GetPropertyItem(SamplesPerPixel.Hex).Type.ToString();
				// The first 16-bit value, shown as a plain number without a lookup table.
				SamplesPerPixel.DisplayValue = BitConverter.ToUInt16(SamplesPerPixel.RawValue, 0).ToString();

			} catch (Exception) { ; }

			// Image data arrangement
			try {
				PlanarConfiguration.Nom = "PlanarConfiguration";
				PlanarConfiguration.Hex = 0x11C;
				PlanarConfiguration.RawValue = img.GetPropertyItem(PlanarConfiguration.Hex).Value;
				PlanarConfiguration.Type = img.GetPropertyItem(PlanarConfiguration.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(PlanarConfiguration.RawValue, 0);

				// Code 1 is chunky and 2 is planar; 0 and anything above 2 show "reserved".
				switch(Value)
				{
					case 1:
						PlanarConfiguration.DisplayValue = "chunky format";
						break;

					case 2:
						PlanarConfiguration.DisplayValue = "planar format";
						break;

					default:
						PlanarConfiguration.DisplayValue = "reserved";
						break;
				}
			} catch (Exception) { ; }

			// specifies sampling ratio of chrominance correspond to luminance
			try {
				YCbCrSubSampling.Nom = "YCbCrSubSampling";
				YCbCrSubSampling.Hex = 0x212;
				YCbCrSubSampling.RawValue = img.GetPropertyItem(YCbCrSubSampling.Hex).Value;
				YCbCrSubSampling.Type = img.GetPropertyItem(YCbCrSubSampling.Hex).Type.ToString();

				// Reads a UInt16 at byte 0 and another at byte 2. A first value of 2 with a value
				// of 1 at byte 2 gives "YCbCr4:2:2". A first value of 2 with any other value at
				// byte 2 gives "YCbCr4:2:0". Any first value other than 2 gives "reserved".
				if( BitConverter.ToUInt16(YCbCrSubSampling.RawValue, 0) == 2)
				{
					// Bytes 2 and 3 hold the second 16-bit entry. If the array has only two bytes,
					// this read throws and DisplayValue stays null, although the first value was
					// 2.
					if( BitConverter.ToUInt16(YCbCrSubSampling.RawValue, 2) == 1 )
					{
						YCbCrSubSampling.DisplayValue = "YCbCr4:2:2";
					}
					else
					{
						YCbCrSubSampling.DisplayValue = "YCbCr4:2:0";
					}
				}
				else
				{
					YCbCrSubSampling.DisplayValue = "reserved";
				}

			} catch (Exception) { ; }

			// location of chrominance components in relation to luminanace component
			try {
				YCbCrPositioning.Nom = "YCbCrPositioning";
				YCbCrPositioning.Hex = 0x213;
				YCbCrPositioning.RawValue = img.GetPropertyItem(YCbCrPositioning.Hex).Value;
				YCbCrPositioning.Type = img.GetPropertyItem(YCbCrPositioning.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(YCbCrPositioning.RawValue, 0);

				// Code 1 is centered and 2 is co-sited; all other codes show "reserved".
				switch(Value)
				{
					case 1:
						YCbCrPositioning.DisplayValue = "centered";
						break;

					case 2:
						YCbCrPositioning.DisplayValue = "co-sited";
						break;

					default:
						YCbCrPositioning.DisplayValue = "reserved";
						break;
				}

			} catch (Exception) { ; }

			// number of pixel when printing
			try {
				XResolution.Nom = "XResolution";
				XResolution.Hex = 0x11A;
				XResolution.RawValue = img.GetPropertyItem(XResolution.Hex).Value;
				XResolution.Type = img.GetPropertyItem(XResolution.Hex).Type.ToString();
				// A rational is two unsigned 32-bit halves: the numerator at byte 0 and the
				// denominator at byte 4. Type is not set, so it reads as the default label.
				UInt32 Value = BitConverter.ToUInt32(XResolution.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(XResolution.RawValue, 4);
				// Shown unreduced as numerator/denominator; on a little-endian machine, bytes 72,
				// 0, 0, 0, 1, 0, 0, 0 give "72/1". No division happens, so a zero denominator
				// shows as "/0" without an exception.
				XResolution.DisplayValue = Value.ToString() + "/" + Value2.ToString();

			} catch (Exception) { 
					// This default is used both for a missing tag and for a present one shorter
					// than eight bytes. In the second case RawValue still holds the short array.
					XResolution.DisplayValue = "72/1";
			}

			// number of pixel when printing
			try {
				YResolution.Nom = "YResolution";
				YResolution.Hex = 0x11B;
				YResolution.RawValue = img.GetPropertyItem(YResolution.Hex).Value;
				YResolution.Type = img.GetPropertyItem(YResolution.Hex).Type.ToString();
				UInt32 Value = BitConverter.ToUInt32(YResolution.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(YResolution.RawValue, 4);
				// Same unreduced rational as XResolution.
				YResolution.DisplayValue = Value.ToString() + "/" + Value2.ToString();

			} catch (Exception) { 
					// Same default as XResolution, so a missing tag cannot be told apart from a
					// stored 72/1 except by RawValue being null.
					YResolution.DisplayValue = "72/1";
			}

			// unit of X and Y resolution
			try {
				ResolutionUnit.Nom = "ResolutionUnit";
				ResolutionUnit.Hex = 0x128;
				ResolutionUnit.RawValue = img.GetPropertyItem(ResolutionUnit.Hex).Value;
				ResolutionUnit.Type = img.GetPropertyItem(ResolutionUnit.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(ResolutionUnit.RawValue, 0);

				// Code 2 is inches and 3 is centimeters; 1 and any other code show "reserved".
				switch(Value)
				{
					case 2:
						ResolutionUnit.DisplayValue = "inches";
						break;

					case 3:
						ResolutionUnit.DisplayValue = "centimeters";
						break;

					default:
						ResolutionUnit.DisplayValue = "reserved";
						break;

				}
			} catch (Exception) { ; }


			
			// image data location
			try {
				StripOffsets.Nom = "StripOffsets";
				StripOffsets.Hex = 0x111;
				StripOffsets.RawValue = img.GetPropertyItem(StripOffsets.Hex).Value;
				// Only the raw bytes are kept. The display is fixed text that does not depend on
				// them, and Type is never set.
				StripOffsets.DisplayValue = "PAS UTILISE";

			} catch (Exception) { ; }


			
			// number of rows per strip
			try {
				RowsPerStrip.Nom = "RowsPerStrip";
				RowsPerStrip.Hex = 0x116;
				RowsPerStrip.RawValue = img.GetPropertyItem(RowsPerStrip.Hex).Value;
				// A four-byte read. A two-byte value throws here, leaving RawValue set but
				// DisplayValue null.
				RowsPerStrip.DisplayValue = BitConverter.ToUInt32(RowsPerStrip.RawValue, 0).ToString();
			} catch (Exception) { ; }


			
			// bytes per compressed strip
			try {
				StripByteCounts.Nom = "StripByteCounts";
				StripByteCounts.Hex = 0x117;
				StripByteCounts.RawValue = img.GetPropertyItem(StripByteCounts.Hex).Value;
				// Like StripOffsets: raw bytes kept, fixed display text, Type left at its default.
				StripByteCounts.DisplayValue = "PAS UTILISE";

			} catch (Exception) { ; }


			
			// Offset to JPEC SOI
			try {
				JPEGInterchangeFormat.Nom = "JPEGInterchangeFormat";
				JPEGInterchangeFormat.Hex = 0x201;
				JPEGInterchangeFormat.RawValue = img.GetPropertyItem(JPEGInterchangeFormat.Hex).Value;
				// An unsigned 32-bit offset taken from the first four bytes. Type is not set in
				// this block.
				JPEGInterchangeFormat.DisplayValue = BitConverter.ToUInt32(JPEGInterchangeFormat.RawValue, 0).ToString();
				

			} catch (Exception) { ; }

			
			// Bytes of JPEG data
			try {
				JPEGInterchangeFormatLength.Nom = "JPEGInterchangeFormatLength";
				JPEGInterchangeFormatLength.Hex = 0x202;
				JPEGInterchangeFormatLength.RawValue = img.GetPropertyItem(JPEGInterchangeFormatLength.Hex).Value;
				// A byte count read the same way as the offset above. Both values are shown as
				// numbers and not used to extract any data.
				JPEGInterchangeFormatLength.DisplayValue = BitConverter.ToUInt32(JPEGInterchangeFormatLength.RawValue, 0).ToString();
			} catch (Exception) { ; }

			// transfert function
			try {
				TransferFunction.Nom = "TransferFunction";
				TransferFunction.Hex = 0x12D;
				TransferFunction.RawValue = img.GetPropertyItem(TransferFunction.Hex).Value;
				// Raw table bytes are kept, but the display is fixed text, so callers needing the
				// curve must decode RawValue themselves.
				TransferFunction.DisplayValue = "Pas utlise";

			} catch (Exception) { ; }

			
			// values of coordinates of white points
			try {
				WhitePoint.Nom = "WhitePoint";
				WhitePoint.Hex = 0x13E;
				WhitePoint.RawValue = img.GetPropertyItem(WhitePoint.Hex).Value;

				// Only the first rational pair, bytes 0 to 7, is decoded. Any later pairs stay in
				// RawValue but are left out of the display.
				UInt32 Value = BitConverter.ToUInt32(WhitePoint.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(WhitePoint.RawValue, 4);
				WhitePoint.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) {;}

			
			// values of coordinates of chromaticities of primaries of the image
			try {
				PrimaryChromaticities.Nom = "PrimaryChromaticities";
				PrimaryChromaticities.Hex = 0x13F;
				PrimaryChromaticities.RawValue = img.GetPropertyItem(PrimaryChromaticities.Hex).Value;
				// Three rationals from bytes 0 to 23 are joined by spaces, for example "640/1000
				// 330/1000 300/1000". DisplayValue is assigned after each pair, so if a read runs
				// past the end, the text keeps the pairs completed so far.
				UInt32 Value = BitConverter.ToUInt32(PrimaryChromaticities.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(PrimaryChromaticities.RawValue, 4);
				PrimaryChromaticities.DisplayValue = Value.ToString() + "/" + Value2.ToString();
				Value = BitConverter.ToUInt32(PrimaryChromaticities.RawValue, 8);
				Value2 = BitConverter.ToUInt32(PrimaryChromaticities.RawValue, 12);
				PrimaryChromaticities.DisplayValue = PrimaryChromaticities.DisplayValue + " " + Value.ToString() + "/" + Value2.ToString();
				Value = BitConverter.ToUInt32(PrimaryChromaticities.RawValue, 16);
				Value2 = BitConverter.ToUInt32(PrimaryChromaticities.RawValue, 20);
				PrimaryChromaticities.DisplayValue = PrimaryChromaticities.DisplayValue + " " + Value.ToString() + "/" + Value2.ToString();

			} catch (Exception) { ; }

			
			// constants to convert RGB to YcbCr
			try {
				YCbCrCoefficients.Nom = "YCbCrCoefficients";
				YCbCrCoefficients.Hex = 0x211;
				YCbCrCoefficients.RawValue = img.GetPropertyItem(YCbCrCoefficients.Hex).Value;
				// Same three-pair layout and partial-result behaviour as PrimaryChromaticities.
				UInt32 Value = BitConverter.ToUInt32(YCbCrCoefficients.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(YCbCrCoefficients.RawValue, 4);
				YCbCrCoefficients.DisplayValue = Value.ToString() + "/" + Value2.ToString();
				Value = BitConverter.ToUInt32(YCbCrCoefficients.RawValue, 8);
				Value2 = BitConverter.ToUInt32(YCbCrCoefficients.RawValue, 12);
				YCbCrCoefficients.DisplayValue = YCbCrCoefficients.DisplayValue + " " + Value.ToString() + "/" + Value2.ToString();
				Value = BitConverter.ToUInt32(YCbCrCoefficients.RawValue, 16);
				Value2 = BitConverter.ToUInt32(YCbCrCoefficients.RawValue, 20);
				YCbCrCoefficients.DisplayValue = YCbCrCoefficients.DisplayValue + " " + Value.ToString() + "/" + Value2.ToString();

			} catch (Exception) { ; }


			
			// pair of headroom and footroom image data values for each color component
			try {
				ReferenceBlackWhite.Nom = "ReferenceBlackWhite";
				ReferenceBlackWhite.Hex = 0x214;

				ReferenceBlackWhite.RawValue = img.GetPropertyItem(ReferenceBlackWhite.Hex).Value;
				// Builds the whole bracketed, comma-separated string before its single assignment,
				// so a read past the end of RawValue leaves DisplayValue null and passes control
				// to the catch. The words are read alternately as signed and unsigned 32-bit
				// numbers.
				ReferenceBlackWhite.DisplayValue = "[" + BitConverter.ToInt32(ReferenceBlackWhite.RawValue, 0).ToString() + ","
													   + BitConverter.ToUInt32(ReferenceBlackWhite.RawValue, 4).ToString() + ","
													   + BitConverter.ToInt32(ReferenceBlackWhite.RawValue, 8).ToString() + ","
													   + BitConverter.ToUInt32(ReferenceBlackWhite.RawValue, 12).ToString() + ","
													   + BitConverter.ToInt32(ReferenceBlackWhite.RawValue, 16).ToString() + ","
													   + BitConverter.ToUInt32(ReferenceBlackWhite.RawValue, 24).ToString() + "]";

			} catch (Exception) {
					// Depends on PhotometricInterpretation having been decoded earlier in this
					// constructor, so this block must stay after that one. If that label matches
					// neither string, for example when its tag is missing, DisplayValue stays
					// null.
					if (PhotometricInterpretation.DisplayValue == "RBG")
						ReferenceBlackWhite.DisplayValue = "[0, 255, 0, 255, 0, 255]";

					if (PhotometricInterpretation.DisplayValue == "YCbCr")
						ReferenceBlackWhite.DisplayValue = "[0, 255, 0, 128, 0, 128]";
			}

			
			// date and time of image creation
			try {
				// Inside this class the simple name DateTime resolves to this field, not to
				// System.DateTime, so code here that needs the system type must write its full
				// name.
				DateTime.Nom = "DateTime";
				DateTime.Hex = 0x132;
				DateTime.RawValue = img.GetPropertyItem(DateTime.Hex).Value;
				DateTime.Type = img.GetPropertyItem(DateTime.Hex).Type.ToString();
				// The stored text is kept as is, with no parsing into a date value and with any
				// trailing zero byte included.
				DateTime.DisplayValue = ascii.GetString(DateTime.RawValue);

			} catch (Exception) { ; }

			
			// image title
			try {
				ImageDescription.Nom = "ImageDescription";
				ImageDescription.Hex = 0x10E;
				ImageDescription.RawValue = img.GetPropertyItem(ImageDescription.Hex).Value;
				ImageDescription.Type = img.GetPropertyItem(ImageDescription.Hex).Type.ToString();
				// Free text decoded whole; an empty or absent description leaves an empty string
				// or null respectively.
				ImageDescription.DisplayValue = ascii.GetString(ImageDescription.RawValue);

			} catch (Exception) { ; }

			
			// image input equipment manufacturer
			try {
				Make.Nom = "Make";
				Make.Hex = 0x10F;
				Make.RawValue = img.GetPropertyItem(Make.Hex).Value;
				Make.Type = img.GetPropertyItem(Make.Hex).Type.ToString();
				// Manufacturer text, decoded with the same ASCII rules, so any non-ASCII byte
				// shows as '?'.
				Make.DisplayValue = ascii.GetString(Make.RawValue);
			} catch (Exception) { ; }

			
			// image input equipement model
			try {
				Model.Nom = "Model";
				Model.Hex = 0x110;
				Model.RawValue = img.GetPropertyItem(Model.Hex).Value;
				Model.Type = img.GetPropertyItem(Model.Hex).Type.ToString();
				// Model text, decoded the same way as Make.
				Model.DisplayValue = ascii.GetString(Model.RawValue);

			} catch (Exception) { ; }

			
			// software used
			try {
				Software.Nom = "Software";
				Software.Hex = 0x131;
				Software.RawValue = img.GetPropertyItem(Software.Hex).Value;
				Software.Type = img.GetPropertyItem(Software.Hex).Type.ToString();
				// Software name text, decoded whole, including any trailing zero byte.
				Software.DisplayValue = ascii.GetString(Software.RawValue);

			} catch (Exception) { ; }

			
			// person who created the image
			try {
				Artist.Nom = "Artist";
				Artist.Hex = 0x13B;
				Artist.RawValue = img.GetPropertyItem(Artist.Hex).Value;
				Artist.Type = img.GetPropertyItem(Artist.Hex).Type.ToString();
				// Artist text, with the same decoding as the other string tags.
				Artist.DisplayValue = ascii.GetString(Artist.RawValue);

			} catch (Exception) { ; }

			
			// copyright holder
			try {
				Copyright.Nom = "Copyright";
				Copyright.Hex = 0x8298;
				Copyright.RawValue = img.GetPropertyItem(Copyright.Hex).Value;
				Copyright.Type = img.GetPropertyItem(Copyright.Hex).Type.ToString();
				// Decoded as one string; if the tag holds several zero-separated parts, they stay
				// joined with '\0' characters between them.
				Copyright.DisplayValue = ascii.GetString(Copyright.RawValue);

			} catch (Exception) { ; }

			
			// exif version
			try {
				ExifVersion.Nom = "ExifVersion";
				ExifVersion.Hex = 0x9000;
				ExifVersion.RawValue = img.GetPropertyItem(ExifVersion.Hex).Value;
				ExifVersion.Type = img.GetPropertyItem(ExifVersion.Hex).Type.ToString();
				// The version bytes are treated as characters: bytes 48, 50, 50, 48 give the text
				// "0220". No version number is parsed.
				ExifVersion.DisplayValue = ascii.GetString(ExifVersion.RawValue);

			} catch (Exception) { ; }

			
			// supported flashpix version
			try {
				FlashPixVersion.Nom = "FlashPixVersion";
				FlashPixVersion.Hex = 0xA000;
				FlashPixVersion.RawValue = img.GetPropertyItem(FlashPixVersion.Hex).Value;
				FlashPixVersion.Type = img.GetPropertyItem(FlashPixVersion.Hex).Type.ToString();
			 // The comparison is exact. The decoded characters must equal "0100", and any other
			 // content or length, including an extra zero byte, gives "reserved".
			 switch (ascii.GetString(FlashPixVersion.RawValue)) 
			 {
				case "0100":
					FlashPixVersion.DisplayValue = "FlashPix Format Version 1.0";
					break;
				default:
					FlashPixVersion.DisplayValue = "reserved";
					break;
				}

			} catch (Exception) { ; }

			
			// Color Space
			try {
				ColorSpace.Nom = "ColorSpace";
				ColorSpace.Hex = 0xA001;
				ColorSpace.RawValue = img.GetPropertyItem(ColorSpace.Hex).Value;
				ColorSpace.Type = img.GetPropertyItem(ColorSpace.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(ColorSpace.RawValue, 0);

				// Code 1 and 65535 (0xFFFF) have names; every other code shows "reserved".
				switch(Value)
				{
					case 1:
						ColorSpace.DisplayValue = "sRGB";
						break;

					case 65535:
						ColorSpace.DisplayValue = "Uncalibrated";
						break;
					
					default:
						ColorSpace.DisplayValue = "reserved";
						break;
				}
			} catch (Exception) { ; }


			
			// valid image width
			try {
				PixelXDimension.Nom = "PixelXDimension";
				PixelXDimension.Hex = 0xA002;
				PixelXDimension.RawValue = img.GetPropertyItem(PixelXDimension.Hex).Value;
				PixelXDimension.Type = img.GetPropertyItem(PixelXDimension.Hex).Type.ToString();
				// Only the first two bytes are read and shown as a number.
				PixelXDimension.DisplayValue= BitConverter.ToUInt16(PixelXDimension.RawValue, 0).ToString();
			} catch (Exception) { ; }


			
			// valid image height
			try {
				PixelYDimension.Nom = "PixelYDimension";
				PixelYDimension.Hex = 0xA003;
				PixelYDimension.RawValue = img.GetPropertyItem(PixelYDimension.Hex).Value;
				PixelYDimension.Type = img.GetPropertyItem(PixelYDimension.Hex).Type.ToString();
				// Read the same way as PixelXDimension, from the first two bytes only.
				PixelYDimension.DisplayValue = BitConverter.ToUInt16(PixelYDimension.RawValue, 0).ToString();
			} catch (Exception) { ; }


			
			// channels
			try {
				ComponentsConfiguration.Nom = "ComponentsConfiguration";
				ComponentsConfiguration.Hex = 0x9101;
				ComponentsConfiguration.RawValue = img.GetPropertyItem(ComponentsConfiguration.Hex).Value;
				ComponentsConfiguration.Type = img.GetPropertyItem(ComponentsConfiguration.Hex).Type.ToString();
				// Reads the four bytes, one per component, and appends each number's digits to
				// DisplayValue, which starts out null (null + string gives the string). For
				// example, bytes 1, 2, 3 and 0 give "1230". On a shorter array the index throws,
				// which the catch below swallows, leaving whatever digits were already appended.
				for (int i=0;i < 4;i++)
				{
					ComponentsConfiguration.DisplayValue = ComponentsConfiguration.DisplayValue + ComponentsConfiguration.RawValue[i].ToString();

				}
				// Only the digit strings "4560" and "1230" are replaced by labels. Any other
				// combination, such as "1200", stays as its raw digit string.
				if(ComponentsConfiguration.DisplayValue == "4560")
					ComponentsConfiguration.DisplayValue = "RBG";
				if(ComponentsConfiguration.DisplayValue == "1230")
					ComponentsConfiguration.DisplayValue = "YCbCr";

			} catch (Exception) { ; }

			
			// average compression ratio
			try {
				CompressedBitsPerPixel.Nom = "CompressedBitsPerPixel";
				CompressedBitsPerPixel.Hex = 0x9102;
				CompressedBitsPerPixel.RawValue = img.GetPropertyItem(CompressedBitsPerPixel.Hex).Value;
				// Unreduced rational like the others; for example 4/1 shows as "4/1". Type is not
				// set.
				UInt32 Value = BitConverter.ToUInt32(CompressedBitsPerPixel.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(CompressedBitsPerPixel.RawValue, 4);
				CompressedBitsPerPixel.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }

			
			// manifacturer notes
			try {
				MakerNote.Nom = "MakerNote";
				MakerNote.Hex = 0x927C;
				MakerNote.RawValue = img.GetPropertyItem(MakerNote.Hex).Value;
				MakerNote.Type = img.GetPropertyItem(MakerNote.Hex).Type.ToString();
				// The maker note bytes are decoded whole after a fixed prefix. Binary content
				// appears as control characters and '?', and the full array remains in RawValue
				// for real decoding.
				MakerNote.DisplayValue = "CETTE VALEUR DEPEND DU CONSTRUCTEUR : " + ascii.GetString(img.GetPropertyItem(MakerNote.Hex).Value);

			} catch (Exception) { ; }

			
			// user comments
			try {
				UserComment.Nom = "UserComment";
				UserComment.Hex = 0x9286;
				UserComment.RawValue = img.GetPropertyItem(UserComment.Hex).Value;
				UserComment.Type = img.GetPropertyItem(UserComment.Hex).Type.ToString();
				// The whole array becomes text, so any leading character-code bytes of the comment
				// are decoded as characters too.
				UserComment.DisplayValue = ascii.GetString(img.GetPropertyItem(UserComment.Hex).Value);

			} catch (Exception) { ; }

			
			// date and time of original image data generation
			try {
				DateTimeOriginal.Nom = "DateTimeOriginal";
				DateTimeOriginal.Hex = 0x9003;
				DateTimeOriginal.RawValue = img.GetPropertyItem(DateTimeOriginal.Hex).Value;
				DateTimeOriginal.Type = img.GetPropertyItem(DateTimeOriginal.Hex).Type.ToString();
				// Date text kept as stored, like the DateTime tag, with a fresh lookup for the
				// decoded value.
				DateTimeOriginal.DisplayValue = ascii.GetString(img.GetPropertyItem(DateTimeOriginal.Hex).Value);

			} catch (Exception) { ; }

			
			// Date and time image was made digital data
			try {
				DateTimeDigitized.Nom = "DateTimeDigitized";
				DateTimeDigitized.Hex = 0x9004;
				DateTimeDigitized.RawValue = img.GetPropertyItem(DateTimeDigitized.Hex).Value;
				DateTimeDigitized.Type = img.GetPropertyItem(DateTimeDigitized.Hex).Type.ToString();
				// Same handling as DateTimeOriginal; the string is not parsed or checked.
				DateTimeDigitized.DisplayValue = ascii.GetString(img.GetPropertyItem(DateTimeDigitized.Hex).Value);

			} catch (Exception) { ; }


			
			// DateTime subseconds
			try {
				SubsecTime.Nom = "SubsecTime";
				SubsecTime.Hex = 0x9290;
				SubsecTime.RawValue = img.GetPropertyItem(SubsecTime.Hex).Value;
				SubsecTime.Type = img.GetPropertyItem(SubsecTime.Hex).Type.ToString();
				// The fraction-of-second digits as text; they are not combined with the DateTime
				// value.
				SubsecTime.DisplayValue = ascii.GetString(SubsecTime.RawValue);

			} catch (Exception) { ; }

			
			// DateTimeOriginal subseconds
			try {
				SubsecTimeOriginal.Nom = "SubsecTimeOriginal";
				SubsecTimeOriginal.Hex = 0x9291;
				SubsecTimeOriginal.RawValue = img.GetPropertyItem(SubsecTimeOriginal.Hex).Value;
				SubsecTimeOriginal.Type = img.GetPropertyItem(SubsecTimeOriginal.Hex).Type.ToString();
				// Text decoded from the stored bytes, like SubsecTime.
				SubsecTimeOriginal.DisplayValue = ascii.GetString(SubsecTimeOriginal.RawValue);

			} catch (Exception) { ; }

			
			// DateTimeDigitized subseconds
			try {
				SubsecTimeDigitized.Nom = "SubsecTimeDigitized";
				SubsecTimeDigitized.Hex = 0x9292;
				SubsecTimeDigitized.RawValue = img.GetPropertyItem(SubsecTimeDigitized.Hex).Value;
				SubsecTimeDigitized.Type = img.GetPropertyItem(SubsecTimeDigitized.Hex).Type.ToString();
				// Same handling as the other two subsecond tags.
				SubsecTimeDigitized.DisplayValue = ascii.GetString(SubsecTimeDigitized.RawValue);

			} catch (Exception) { ; }

			
			// actual exposure time
			try {
				ExposureTime.Nom = "ExposureTime";
				ExposureTime.Hex = 0x829A;
				ExposureTime.RawValue = img.GetPropertyItem(ExposureTime.Hex).Value;
				UInt32 Value = BitConverter.ToUInt32(ExposureTime.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(ExposureTime.RawValue, 4);
				// On a little-endian machine, bytes 1, 0, 0, 0, 125, 0, 0, 0 give "1/125". The
				// fraction is not reduced or converted to seconds.
				ExposureTime.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }

			


			
			// F number
			try {
				FNumber.Nom = "FNumber";
				FNumber.Hex = 0x829D;
				FNumber.RawValue = img.GetPropertyItem(FNumber.Hex).Value;
				UInt32 Value = BitConverter.ToUInt32(FNumber.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(FNumber.RawValue, 4);
				// Shown unreduced, so 28 over 10 appears as "28/10" rather than a decimal
				// f-number.
				FNumber.DisplayValue = Value.ToString() + "/" + Value2.ToString();

			} catch (Exception) { ; }

			
			// class of program used by camera to set exposure when picture was taken
			try {
				ExposureProgram.Nom = "ExposureProgram";
				ExposureProgram.Hex = 0x8822;
				ExposureProgram.RawValue = img.GetPropertyItem(ExposureProgram.Hex).Value;
				ExposureProgram.Type = img.GetPropertyItem(ExposureProgram.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(ExposureProgram.RawValue, 0);
				// Codes 0 to 8 have names; any code above 8 shows "reserved".
				switch(Value)
				{
					case 0:
						ExposureProgram.DisplayValue = "Not defined";
						break;
					case 1:
						ExposureProgram.DisplayValue = "Manual";
						break;
					case 2:
						ExposureProgram.DisplayValue = "Normal program";
						break;
					case 3:
						ExposureProgram.DisplayValue = "Aperture priority";
						break;
					case 4:
						ExposureProgram.DisplayValue = "Shutter priority";
						break;
					case 5:
						ExposureProgram.DisplayValue = "Creative program";
						break;
					case 6:
						ExposureProgram.DisplayValue = "Action program";
						break;
					case 7:
						ExposureProgram.DisplayValue = "Portrait mode";
						break;
					case 8:
						ExposureProgram.DisplayValue = "Landscape mode";
						break;
					default:
						ExposureProgram.DisplayValue = "reserved";
						break;
				}

			} catch (Exception) { ; }

			
			// spectral characteristics of each channel of a film
			try {
				SpectralSensitivity.Nom = "SpectralSensitivity";
				SpectralSensitivity.Hex = 0x8824;
				SpectralSensitivity.RawValue = img.GetPropertyItem(SpectralSensitivity.Hex).Value;
				SpectralSensitivity.Type = img.GetPropertyItem(SpectralSensitivity.Hex).Type.ToString();
				// Decoded as ASCII text with a fresh lookup, like the other string tags.
				SpectralSensitivity.DisplayValue = ascii.GetString(img.GetPropertyItem(SpectralSensitivity.Hex).Value);

			} catch (Exception) { ; }


			
			// ISO speed
			try {
				ISOSpeedRatings.Nom = "ISOSpeedRatings";
				ISOSpeedRatings.Hex = 0x8827;
				ISOSpeedRatings.RawValue = img.GetPropertyItem(ISOSpeedRatings.Hex).Value;
				ISOSpeedRatings.Type = img.GetPropertyItem(ISOSpeedRatings.Hex).Type.ToString();
				// Only the first 16-bit rating is shown; any further values stay in RawValue.
				ISOSpeedRatings.DisplayValue = BitConverter.ToUInt16(ISOSpeedRatings.RawValue, 0).ToString();
			} catch (Exception) { ; }

			
			// OECF table
			try {
				OECF.Nom = "OECF";
				OECF.Hex = 0x8828;
				OECF.RawValue = img.GetPropertyItem(OECF.Hex).Value;
				OECF.Type = img.GetPropertyItem(OECF.Hex).Type.ToString();
				// A binary table decoded as ASCII, so the text shows control characters and '?'
				// rather than the table's values.
				OECF.DisplayValue = ascii.GetString(OECF.RawValue);
			} catch (Exception) { ; }


			
			// shutter speed
			try {
				ShutterSpeedValue.Nom = "ShutterSpeedValue";
				ShutterSpeedValue.Hex = 0x9201;
				ShutterSpeedValue.RawValue = img.GetPropertyItem(ShutterSpeedValue.Hex).Value;
				// Signed halves: numerator bytes FF FF FF FF read as -1, so with a denominator of
				// 3 the display is "-1/3".
				Int32 Value = BitConverter.ToInt32(ShutterSpeedValue.RawValue, 0);
				Int32 Value2 = BitConverter.ToInt32(ShutterSpeedValue.RawValue, 4);
				ShutterSpeedValue.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }


			
			// apex (lens) aperture
			try {
				ApertureValue.Nom = "ApertureValue";
				ApertureValue.Hex = 0x9202;
				ApertureValue.RawValue = img.GetPropertyItem(ApertureValue.Hex).Value;
				// Unsigned rational shown unreduced, with no conversion to an f-number.
				UInt32 Value = BitConverter.ToUInt32(ApertureValue.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(ApertureValue.RawValue, 4);
				ApertureValue.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }

			
			// value of exposure in APEX value
			try {
				BrightnessValue.Nom = "BrightnessValue";
				BrightnessValue.Hex = 0x9203;
				BrightnessValue.RawValue = img.GetPropertyItem(BrightnessValue.Hex).Value;
				// Signed rational, so negative values keep their minus sign, as in
				// ShutterSpeedValue.
				Int32 Value = BitConverter.ToInt32(BrightnessValue.RawValue, 0);
				Int32 Value2 = BitConverter.ToInt32(BrightnessValue.RawValue, 4);
				BrightnessValue.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }

			
			// exposure bias
			try {
				ExposureBiasValue.Nom = "ExposureBiasValue";
				ExposureBiasValue.Hex = 0x9204;
				ExposureBiasValue.RawValue = img.GetPropertyItem(ExposureBiasValue.Hex).Value;
				// Signed; for example -2 over 3 shows "-2/3". The result is not turned into a
				// decimal bias.
				Int32 Value = BitConverter.ToInt32(ExposureBiasValue.RawValue, 0);
				Int32 Value2 = BitConverter.ToInt32(ExposureBiasValue.RawValue, 4);
				ExposureBiasValue.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }

			
			// smallest F number of lens
			try {
				MaxApertureValue.Nom = "MaxApertureValue";
				MaxApertureValue.Hex = 0x9205;
				MaxApertureValue.RawValue = img.GetPropertyItem(MaxApertureValue.Hex).Value;
				// Unsigned rational shown as read, the same as ApertureValue.
				UInt32 Value = BitConverter.ToUInt32(MaxApertureValue.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(MaxApertureValue.RawValue, 4);
				MaxApertureValue.DisplayValue = Value.ToString() + "/" + Value2.ToString();

			} catch (Exception) { ; }

			
			// distance to focus point meter
			try {
				SubjectDistance.Nom = "SubjectDistance";
				SubjectDistance.Hex = 0x9206;
				SubjectDistance.RawValue = img.GetPropertyItem(SubjectDistance.Hex).Value;
				// Shown unreduced; a zero numerator gives "0/…" text without any special meaning
				// attached.
				UInt32 Value = BitConverter.ToUInt32(SubjectDistance.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(SubjectDistance.RawValue, 4);
				SubjectDistance.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }

			
			// metering mode
			try {
				MeteringMode.Nom = "MeteringMode";
				MeteringMode.Hex = 0x9207;
				MeteringMode.RawValue = img.GetPropertyItem(MeteringMode.Hex).Value;
				MeteringMode.Type = img.GetPropertyItem(MeteringMode.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(MeteringMode.RawValue, 0);

				// Codes 0 to 6 have names; every other code, 255 included, shows "other".
				switch(Value)
				{
					case 0:
						MeteringMode.DisplayValue = "unknown";
						break;
					
					case 1:
						MeteringMode.DisplayValue = "Average";
						break;
				
					case 2:
						MeteringMode.DisplayValue = "CenterWeightedAverage";
						break;
					
					case 3:
						MeteringMode.DisplayValue = "Spot";
						break;
				
					case 4:
						MeteringMode.DisplayValue = "MultiSpot";
						break;
				
					case 5:
						MeteringMode.DisplayValue = "Pattern";
						break;
					
					case 6:
						MeteringMode.DisplayValue = "Partial";
						break;
					
					default:
						MeteringMode.DisplayValue = "other";
						break;
				}
			} catch (Exception) { ; }

			
			// kind of light source
			try {
				LightSource.Nom = "LightSource";
				LightSource.Hex = 0x9208;
				LightSource.RawValue = img.GetPropertyItem(LightSource.Hex).Value;
				LightSource.Type = img.GetPropertyItem(LightSource.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(LightSource.RawValue, 0);

				// Codes 0 to 3 and 17 to 22 have names; the gap 4 to 16 and everything above 22
				// show "other".
				switch(Value)
				{
					case 0:
						LightSource.DisplayValue = "unknown";
						break;
					
					case 1:
						LightSource.DisplayValue = "Daylight";
						break;
					
					case 2:
						LightSource.DisplayValue = "Fluorescent";
						break;
					
					case 3:
						LightSource.DisplayValue = "Tungsten";
						break;
					
					case 17:
						LightSource.DisplayValue = "Standard light A";
						break;

					case 18:
						LightSource.DisplayValue = "Standard light B";
						break;

					case 19:
						LightSource.DisplayValue = "Standard light C";
						break;
					
					case 20:
						LightSource.DisplayValue = "D55";
						break;

					case 21:
						LightSource.DisplayValue = "D65";
						break;

					case 22:
						LightSource.DisplayValue = "D75";
						break;

					default:
						LightSource.DisplayValue = "other";
						break;
				}
			} catch (Exception) { ; }

			
			// Strobe light/flash radiation
			try {
				Flash.Nom = "Flash";
				Flash.Hex = 0x9209;
				Flash.RawValue = img.GetPropertyItem(Flash.Hex).Value;
				Flash.Type = img.GetPropertyItem(Flash.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(Flash.RawValue, 0);

				// The whole 16-bit value is compared, so only 0, 1, 5 and 7 have text; any other
				// combination of flag bits, such as 9 or 16, shows "reserved".
				switch(Value)
				{
					case 0:
						Flash.DisplayValue = "Flash did not fire.";
						break;
					
					case 1:
						Flash.DisplayValue = "Flash fired.";
						break;
					
					case 5:
						Flash.DisplayValue = "Strobe return light not detected.";
						break;
					
					case 7:
						Flash.DisplayValue = "Strobe return light detected.";
						break;
					
					default:
						Flash.DisplayValue = "reserved";
						break;
				}

			} catch (Exception) { ; }

			
			// focal length
			try {
				FocalLength.Nom = "FocalLength";
				FocalLength.Hex = 0x920A;
				FocalLength.RawValue = img.GetPropertyItem(FocalLength.Hex).Value;
				UInt32 Value = BitConverter.ToUInt32(FocalLength.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(FocalLength.RawValue, 4);
				// Unsigned rational, unreduced; for example 50 over 1 gives "50/1".
				FocalLength.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }


			
			// Decoded as an unsigned rational like FocalLength; Type is not set in this block.
			try {
				FlashEnergy.Nom = "FlashEnergy";
				FlashEnergy.Hex = 0xA20B;
				FlashEnergy.RawValue = img.GetPropertyItem(FlashEnergy.Hex).Value;
				UInt32 Value = BitConverter.ToUInt32(FlashEnergy.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(FlashEnergy.RawValue, 4);
				FlashEnergy.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }

			
			// spatial frequency table and spatial frequency response values
			try {
				SpatialFrequencyResponse.Nom = "SpatialFrequencyResponse";
				SpatialFrequencyResponse.Hex = 0xA20C;
				SpatialFrequencyResponse.RawValue = img.GetPropertyItem(SpatialFrequencyResponse.Hex).Value;
				// Raw bytes kept with fixed display text, and Type is not set.
				SpatialFrequencyResponse.DisplayValue = "A refaire";
			} catch (Exception) { ; }


			// X resolution on focal plane 
			try {
				FocalPlaneXResolution.Nom = "FocalPlaneXResolution";
				FocalPlaneXResolution.Hex = 0xA20E;
				FocalPlaneXResolution.RawValue = img.GetPropertyItem(FocalPlaneXResolution.Hex).Value;
				UInt32 Value = BitConverter.ToUInt32(FocalPlaneXResolution.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(FocalPlaneXResolution.RawValue, 4);
				// Unreduced unsigned rational; the unit comes from FocalPlaneResolutionUnit and is
				// not applied here.
				FocalPlaneXResolution.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }


			
			// Y resolution on focal plane
			try {
				FocalPlaneYResolution.Nom = "FocalPlaneYResolution";
				FocalPlaneYResolution.Hex = 0xA20F;
				FocalPlaneYResolution.RawValue = img.GetPropertyItem(FocalPlaneYResolution.Hex).Value;
				UInt32 Value = BitConverter.ToUInt32(FocalPlaneYResolution.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(FocalPlaneYResolution.RawValue, 4);
				// Same decoding as FocalPlaneXResolution.
				FocalPlaneYResolution.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }

			
			// unit of focal plane resolution
			try {
				FocalPlaneResolutionUnit.Nom = "FocalPlaneResolutionUnit";
				FocalPlaneResolutionUnit.Hex = 0xA210;
				FocalPlaneResolutionUnit.RawValue = img.GetPropertyItem(FocalPlaneResolutionUnit.Hex).Value;
				FocalPlaneResolutionUnit.Type = img.GetPropertyItem(FocalPlaneResolutionUnit.Hex).Type.ToString();
				// Shown as the bare code number, unlike ResolutionUnit, which maps codes to unit
				// names.
				FocalPlaneResolutionUnit.DisplayValue = BitConverter.ToUInt16(FocalPlaneResolutionUnit.RawValue, 0).ToString();
			} catch (Exception) { ; }


			
			// Only the first 16-bit value is shown as a number; any second coordinate stays in
			// RawValue.
			try {
				SubjectLocation.Nom = "SubjectLocation";
				SubjectLocation.Hex = 0xA214;
				SubjectLocation.RawValue = img.GetPropertyItem(SubjectLocation.Hex).Value;
				SubjectLocation.Type = img.GetPropertyItem(SubjectLocation.Hex).Type.ToString();
				SubjectLocation.DisplayValue = BitConverter.ToUInt16(SubjectLocation.RawValue, 0).ToString();
			} catch (Exception) { ; }


			
			// exposure index
			try {
				ExposureIndex.Nom = "ExposureIndex";
				ExposureIndex.Hex = 0xA215;
				ExposureIndex.RawValue = img.GetPropertyItem(ExposureIndex.Hex).Value;
				UInt32 Value = BitConverter.ToUInt32(ExposureIndex.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(ExposureIndex.RawValue, 4);
				// Unsigned rational, unreduced, with Type left unset.
				ExposureIndex.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }


			
			// image sensor
			try {
				SensingMethod.Nom = "SensingMethod";
				SensingMethod.Hex = 0xA217;
				SensingMethod.RawValue = img.GetPropertyItem(SensingMethod.Hex).Value;
				SensingMethod.Type = img.GetPropertyItem(SensingMethod.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(SensingMethod.RawValue, 0);

				// Codes 1 to 5, 7 and 8 have names; 6, 0 and anything above 8 show "reserved".
				switch(Value)
				{
					case 1:
						SensingMethod.DisplayValue = "Not defined";
						break;

					case 2:
						SensingMethod.DisplayValue = "One-chip color area sensor";
						break;

					case 3:
						SensingMethod.DisplayValue = "Two-chip color area sensor";
						break;

					case 4:
						SensingMethod.DisplayValue = "Three-chip color area sensor";
						break;

					case 5:
						SensingMethod.DisplayValue = "Color sequential area sensor";
						break;

					case 7:
						SensingMethod.DisplayValue = "Trilinear sensor";
						break;

					case 8:
						SensingMethod.DisplayValue = "Color sequential linear sensor";
						break;

					default:
						SensingMethod.DisplayValue = "reserved";
						break;
				}

			} catch (Exception) { ; }

			
			// image source
			try {
				FileSource.Nom = "FileSource";
				FileSource.Hex = 0xA300;
				FileSource.RawValue = img.GetPropertyItem(FileSource.Hex).Value;
				FileSource.Type = img.GetPropertyItem(FileSource.Hex).Type.ToString();
				// The tag is a single byte.
				byte Value = FileSource.RawValue[0];

				// Only the value 3 has a name; every other byte shows "reserved".
				if (Value == 0x3)
					FileSource.DisplayValue = "DSC";
				else
					FileSource.DisplayValue = "reserved";

			} catch (Exception) { ; }

			
			// scene type
			try {
				SceneType.Nom = "SceneType";
				SceneType.Hex = 0xA301;
				SceneType.RawValue = img.GetPropertyItem(SceneType.Hex).Value;
				SceneType.Type = img.GetPropertyItem(SceneType.Hex).Type.ToString();
				// A single byte, like FileSource.
				byte Value = SceneType.RawValue[0];

				// Only the value 1 has a name; every other byte shows "reserved".
				if (Value == 0x1)
					SceneType.DisplayValue = "A directly photographed image";
				else
					SceneType.DisplayValue = "reserved";

			} catch (Exception) { ; }


			
			// color filter array geometric pattern of the image sensor
			try {
				CFAPattern.Nom = "CFAPattern";
				CFAPattern.Hex = 0xA302;
				CFAPattern.RawValue = img.GetPropertyItem(CFAPattern.Hex).Value;
				CFAPattern.Type = img.GetPropertyItem(CFAPattern.Hex).Type.ToString();
				// Raw pattern bytes are kept with fixed display text; the pattern itself must be
				// read from RawValue.
				CFAPattern.DisplayValue = "A revoir";
			} catch (Exception) { ; }


			
			// special processing
			try {
				CustomRendered.Nom = "CustomRendered";
				CustomRendered.Hex = 0xA401;
				CustomRendered.RawValue = img.GetPropertyItem(CustomRendered.Hex).Value;
				CustomRendered.Type = img.GetPropertyItem(CustomRendered.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(CustomRendered.RawValue, 0);

				// Code 0 is normal and 1 is custom; higher codes show "reserved".
				switch(Value)
				{
					case 0:
						CustomRendered.DisplayValue = "Normal process";
						break;
					
					case 1:
						CustomRendered.DisplayValue = "Custom process";
						break;

					default:
						CustomRendered.DisplayValue = "reserved";
						break;
				}
			} catch (Exception) { 
					// A missing or unreadable tag shows the same text as code 0, so only a null
					// RawValue tells the two cases apart.
					CustomRendered.DisplayValue = "Normal process";
			}


			
			// exposure mode
			try {
				ExposureMode.Nom = "ExposureMode";
				ExposureMode.Hex = 0xA402;
				ExposureMode.RawValue = img.GetPropertyItem(ExposureMode.Hex).Value;
				ExposureMode.Type = img.GetPropertyItem(ExposureMode.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(ExposureMode.RawValue, 0);

				// Codes 0 to 2 have names; higher codes show "reserved". No default is set when
				// the tag is missing.
				switch(Value)
				{
					case 0:
						ExposureMode.DisplayValue = "Auto exposure";
						break;
					
					case 1:
						ExposureMode.DisplayValue = "Manual exposure";
						break;
					
					case 2:
						ExposureMode.DisplayValue = "Auto bracket";
						break;

					default:
						ExposureMode.DisplayValue = "reserved";
						break;
				}
			} catch (Exception) { ; }

			
			// white balance mode
			try {
				WhiteBalance.Nom = "WhiteBalance";
				WhiteBalance.Hex = 0xA403;
				WhiteBalance.RawValue = img.GetPropertyItem(WhiteBalance.Hex).Value;
				WhiteBalance.Type = img.GetPropertyItem(WhiteBalance.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(WhiteBalance.RawValue, 0);

				// Code 0 is auto and 1 is manual; other codes show "reserved".
				switch(Value)
				{
					case 0:
						WhiteBalance.DisplayValue = "Auto white balance";
						break;
					case 1:
						WhiteBalance.DisplayValue = "Manual white balance";
						break;
					default:
						WhiteBalance.DisplayValue = "reserved";
						break;
				}
			} catch (Exception) { ; }


			
			// digital zoom ratio (normal = 1)
			try {
				DigitalZoomRatio.Nom = "DigitalZoomRatio";
				DigitalZoomRatio.Hex = 0xA404;
				DigitalZoomRatio.RawValue = img.GetPropertyItem(DigitalZoomRatio.Hex).Value;
				// Unreduced rational; a stored 0 over 0 simply shows "0/0" because no division is
				// done.
				UInt32 Value = BitConverter.ToUInt32(DigitalZoomRatio.RawValue, 0);
				UInt32 Value2 = BitConverter.ToUInt32(DigitalZoomRatio.RawValue, 4);
				DigitalZoomRatio.DisplayValue = Value.ToString() + "/" + Value2.ToString();
			} catch (Exception) { ; }


			
			//  Focal Length In 35mm Film
			try {
				FocalLengthIn35mmFilm.Nom = "FocalLengthIn35mmFilm";
				FocalLengthIn35mmFilm.Hex = 0xA405;
				FocalLengthIn35mmFilm.RawValue = img.GetPropertyItem(FocalLengthIn35mmFilm.Hex).Value;
				// A 16-bit value.
				FocalLengthIn35mmFilm.DisplayValue = BitConverter.ToUInt16(FocalLengthIn35mmFilm.RawValue, 0).ToString();
			} catch (Exception) { ; }

			
			// type es scènes
			try {
				SceneCaptureType.Nom = "SceneCaptureType";
				SceneCaptureType.Hex = 0xA406;
				SceneCaptureType.RawValue = img.GetPropertyItem(SceneCaptureType.Hex).Value;
				SceneCaptureType.Type = img.GetPropertyItem(SceneCaptureType.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(SceneCaptureType.RawValue, 0);

				// Codes 0 to 3 have names; higher codes show "reserved".
				switch(Value)
				{
					case 0:
						SceneCaptureType.DisplayValue = "Standard";
						break;
					
					case 1:
						SceneCaptureType.DisplayValue = "Landscape";
						break;
					
					case 2:
						SceneCaptureType.DisplayValue = "Portrait";
						break;
					
					case 3:
						SceneCaptureType.DisplayValue = "Night scene";
						break;

					default:
						SceneCaptureType.DisplayValue = "reserved";
						break;
				}
			} catch (Exception) {
					// Same default as code 0; a null RawValue is the only sign that the tag was
					// absent.
					SceneCaptureType.DisplayValue = "Standard";
			}

			
			// gain control
			try {
				GainControl.Nom = "GainControl";
				GainControl.Hex = 0xA407;
				GainControl.RawValue = img.GetPropertyItem(GainControl.Hex).Value;
				GainControl.Type = img.GetPropertyItem(GainControl.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(GainControl.RawValue, 0);

				// Codes 0 to 4 have names; higher codes show "reserved". No default is set when
				// the tag is missing.
				switch(Value)
				{
					case 0:
						GainControl.DisplayValue = "None";
						break;
					
					case 1:
						GainControl.DisplayValue = "Low gain up";
						break;
					
					case 2:
						GainControl.DisplayValue = "High gain up";
						break;
						
					case 3:
						GainControl.DisplayValue = "Low gain down";
						break;
					
					case 4:
						GainControl.DisplayValue = "High gain down";
						break;

					default:
						GainControl.DisplayValue = "reserved";
						break;
				}

			} catch (Exception) { ; }


			
			// contrast
			try {
				Contrast.Nom = "Contrast";
				Contrast.Hex = 0xA408;
				Contrast.RawValue = img.GetPropertyItem(Contrast.Hex).Value;
				Contrast.Type = img.GetPropertyItem(Contrast.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(Contrast.RawValue, 0);

				// Codes 0 to 2 have names; higher codes show "reserved".
				switch(Value)
				{
					case 0:
						Contrast.DisplayValue = "Normal";
						break;
					
					case 1:
						Contrast.DisplayValue = "Soft";
						break;
					
					case 2:
						Contrast.DisplayValue = "Hard";
						break;

					default:
						Contrast.DisplayValue = "reserved";
						break;
				}
			} catch (Exception) {
					// Missing or unreadable contrast shows as "Normal", the same as code 0.
					Contrast.DisplayValue = "Normal";
			}

			
			// saturation
			try {
				Saturation.Nom = "Saturation";
				Saturation.Hex = 0xA409;
				Saturation.RawValue = img.GetPropertyItem(Saturation.Hex).Value;
				Saturation.Type = img.GetPropertyItem(Saturation.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(Saturation.RawValue, 0);

				// Codes 0 to 2 have names; higher codes show "reserved".
				switch(Value)
				{
					case 0:
						Saturation.DisplayValue = "Normal";
						break;
					
					case 1:
						Saturation.DisplayValue = "Low saturation";
						break;
					
					case 2:
						Saturation.DisplayValue = "High saturation";
						break;

					default:
						Saturation.DisplayValue = "reserved";
						break;
				}
			} catch (Exception) {
					// Defaults to the code-0 text when the tag is missing or its read throws.
					Saturation.DisplayValue = "Normal";
			}

			
			// sharpness
			try {
				Sharpness.Nom = "Sharpness";
				Sharpness.Hex = 0xA40A;
				Sharpness.RawValue = img.GetPropertyItem(Sharpness.Hex).Value;
				Sharpness.Type = img.GetPropertyItem(Sharpness.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(Sharpness.RawValue, 0);

				// Same code table as Contrast.
				switch(Value)
				{
					case 0:
						Sharpness.DisplayValue = "Normal";
						break;
					
					case 1:
						Sharpness.DisplayValue = "Soft";
						break;
					
					case 2:
						Sharpness.DisplayValue = "Hard";
						break;

					default:
						Sharpness.DisplayValue = "reserved";
						break;
				}
			} catch (Exception) {
					// Same default rule as Contrast and Saturation.
					Sharpness.DisplayValue = "Normal";
			}

			
			// device settings
			try {
				DeviceSettingDescription.Nom = "DeviceSettingDescription";
				DeviceSettingDescription.Hex = 0xA40B;
				DeviceSettingDescription.RawValue = img.GetPropertyItem(DeviceSettingDescription.Hex).Value;
				DeviceSettingDescription.Type = img.GetPropertyItem(DeviceSettingDescription.Hex).Type.ToString();
				// Binary settings decoded as ASCII text; structured content shows as raw
				// characters.
				DeviceSettingDescription.DisplayValue = ascii.GetString(DeviceSettingDescription.RawValue);

			} catch (Exception) { ; }

			
			// subject distance range
			try {
				SubjectDistanceRange.Nom = "SubjectDistanceRange";
				SubjectDistanceRange.Hex = 0xA40C;
				SubjectDistanceRange.RawValue = img.GetPropertyItem(SubjectDistanceRange.Hex).Value;
				SubjectDistanceRange.Type = img.GetPropertyItem(SubjectDistanceRange.Hex).Type.ToString();
				UInt16 Value = BitConverter.ToUInt16(SubjectDistanceRange.RawValue, 0);
				// Codes 0 to 3 have names; higher codes show "reserved".
				switch(Value)
				{
					case 0:
						SubjectDistanceRange.DisplayValue = "Unknow";
						break;
					
					case 1:
						SubjectDistanceRange.DisplayValue = "Macro";
						break;
					
					case 2:
						SubjectDistanceRange.DisplayValue = "Close view";
						break;
					case 3:
						SubjectDistanceRange.DisplayValue = "Distant view";
						break;
					default:
						SubjectDistanceRange.DisplayValue = "reserved";
						break;
				}

			} catch (Exception) { ; }

			
			// unique image ID
			try {
				ImageUniqueID.Nom = "ImageUniqueID";
				ImageUniqueID.Hex = 0xA420;
				ImageUniqueID.RawValue = img.GetPropertyItem(ImageUniqueID.Hex).Value;
				ImageUniqueID.Type = img.GetPropertyItem(ImageUniqueID.Hex).Type.ToString();
				// Identifier text decoded whole, including any trailing zero byte.
				ImageUniqueID.DisplayValue = ascii.GetString(ImageUniqueID.RawValue);
			} catch (Exception) { ; }
			// Releases the image and the file handle held since FromFile. The byte arrays already
			// stored in RawValue stay referenced by the fields and remain readable.
			img.Dispose();
		}
	}
}
