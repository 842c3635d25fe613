using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.imageloaders
{
	/// <summary>
	/// Loads a PNG image without transparency. The IDAT data is handed to PDF as it is (FlateDecode with PNG predictors),
	/// keeping gray, RGB and palette images and their bit depth. Where the settings ask for JPEG (ConvertPNGToJPEG) the
	/// image is decoded and encoded as JPEG at Settings.ImageQuality; interlaced images and a user DPI also go through decoding.
	/// </summary>
	internal class PNGImageLoader : VariableQualityImageLoader
	{
		public static readonly byte[] SIGNATURE = new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 };

		public const int COLOR_RGB = 2;
		public const int COLOR_PALETTE = 3;
		public const int COLOR_GRAY_ALPHA = 4;
		public const int COLOR_RGB_ALPHA = 6;

		// from the IHDR, PLTE, tRNS, pHYs and IDAT chunks
		protected int _width;
		protected int _height;
		protected int _bitDepth;
		protected int _colorType;
		protected int _interlace;
		protected byte[] _plte;
		protected bool _hasTRNS;
		protected float _dpiX;
		protected float _dpiY;
		protected MemoryStream _idat = new MemoryStream();

		public PNGImageLoader(byte[] data, string fileName) : base(data, fileName) { }

		public static bool supports(byte[] data)
		{
			return data != null && data.Length >= SIGNATURE.Length && partialMatch(SIGNATURE, data);
		}

		/// <summary>
		/// true where the PNG has transparency: an alpha channel or a tRNS chunk
		/// </summary>
		public static bool hasTransparency(byte[] data)
		{
			if (supports(data) == false)
			{
				return false;
			}
			PNGImageLoader l = new PNGImageLoader(data, null);
			if (l.readChunks() == false)
			{
				return false;
			}
			return l._colorType == COLOR_GRAY_ALPHA || l._colorType == COLOR_RGB_ALPHA || l._hasTRNS;
		}

		private uint readUInt32()
		{
			uint v = ((uint)_data[_offset] << 24) | ((uint)_data[_offset + 1] << 16) | ((uint)_data[_offset + 2] << 8) | _data[_offset + 3];
			_offset += 4;
			return v;
		}

		/// <summary>
		/// Reads the chunks of the file; false where the file is cut short or has no IHDR.
		/// </summary>
		protected bool readChunks()
		{
			setOffset(SIGNATURE.Length);
			bool gotHeader = false;
			while (_offset + 8 <= _data.Length)
			{
				int length = (int)readUInt32();
				string type = System.Text.Encoding.ASCII.GetString(_data, _offset, 4);
				_offset += 4;
				if (length < 0 || _offset + length > _data.Length)
				{
					break;
				}
				int start = _offset;
				switch (type)
				{
					case "IHDR":
						_width = (int)readUInt32();
						_height = (int)readUInt32();
						_bitDepth = _data[_offset++];
						_colorType = _data[_offset++];
						_offset++; // compression method
						_offset++; // filter method
						_interlace = _data[_offset++];
						gotHeader = true;
						break;
					case "PLTE":
						_plte = new byte[length];
						Array.Copy(_data, start, _plte, 0, length);
						break;
					case "tRNS":
						_hasTRNS = true;
						break;
					case "pHYs":
						if (length >= 9)
						{
							uint ppuX = readUInt32();
							uint ppuY = readUInt32();
							int unit = _data[_offset++];
							if (unit == 1) // pixels a metre
							{
								_dpiX = ppuX * 0.0254f;
								_dpiY = ppuY * 0.0254f;
							}
						}
						break;
					case "IDAT":
						_idat.Write(_data, start, length);
						break;
				}
				if (type == "IEND")
				{
					break;
				}
				_offset = start + length + 4; // data and CRC
			}
			return gotHeader;
		}

		public override ExtendedList<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
		{
			ExtendedList<LogicalImage> ret = new ExtendedList<LogicalImage>();
			if (readChunks() == false)
			{
				ibex4.logging.Logger.getLogger().severe("PNG file " + getFileName() + " has no IHDR chunk");
				return null;
			}

			if (convertPNGToJPEG)
			{
				ret.Add(loadAsJPEG(rc));
				return ret;
			}

			bool decode = _interlace != 0 || getDPI() > 0 || _colorType == COLOR_GRAY_ALPHA || _colorType == COLOR_RGB_ALPHA
				|| (_colorType == COLOR_PALETTE && _plte == null);
			if (decode)
			{
				ret.Add(loadDecoded());
				return ret;
			}

			if (_dpiX == 0 || _dpiY == 0)
			{
				// no pHYs chunk: the image takes the resolution System.Drawing gives it, as where it is decoded, so its size does not hang on the encoding
				using (Image decoded = BitmapConverter.decode(_data, 1))
				{
					_dpiX = decoded.HorizontalResolution;
					_dpiY = decoded.VerticalResolution;
				}
			}
			LogicalImagePNG image = new LogicalImagePNG();
			image.setHeightPixels(_height, _dpiY);
			image.setWidthPixels(_width, _dpiX);
			image.setWidth(_width);
			image.setHeight(_height);
			image.setBitsPerSample(_bitDepth);
			image.setData(_idat.ToArray());
			image.setFilter(eImageFilter.FLATEDECODE);
			switch (_colorType)
			{
				case COLOR_PALETTE:
					image.setPaletteUsed(true);
					image.setColorData(_plte);
					image.setColorUsed(true);
					image.setIsColor(true);
					image.setIsIndexed(true);
					image.setPixelFormat(PixelFormat.Format8bppIndexed);
					break;
				case COLOR_RGB:
					image.setColorUsed(true);
					image.setIsColor(true);
					image.setPixelFormat(PixelFormat.Format24bppRgb);
					break;
				default:
					image.setColorUsed(false);
					image.setIsColor(false);
					image.setIsGrayScale(true);
					break;
			}
			ret.Add(image);
			return ret;
		}

		/// <summary>
		/// The image decoded and written as 8 bit RGB predictor rows.
		/// </summary>
		private LogicalImagePNG loadDecoded()
		{
			using (Image decoded = BitmapConverter.decode(_data, 1))
			using (Bitmap bmp = BitmapConverter.toArgb(decoded, getDPI()))
			{
				LogicalImagePNG image = new LogicalImagePNG();
				fillRGB(image, bmp, null);
				return image;
			}
		}

		/// <summary>
		/// Sets the size, RGB rows and colour of <paramref name="image"/> from the bitmap; alpha, where given, receives the alpha samples.
		/// </summary>
		internal static void fillRGB(LogicalImagePNG image, Bitmap bmp, byte[] alpha)
		{
			image.setHeightPixels(bmp.Height, bmp.VerticalResolution);
			image.setWidthPixels(bmp.Width, bmp.HorizontalResolution);
			image.setWidth(bmp.Width);
			image.setHeight(bmp.Height);
			image.setBitsPerSample(8);
			image.setData(ibex4.destinations.pdf.Flate.compress(BitmapConverter.rgbSamples(bmp, true, alpha)));
			image.setFilter(eImageFilter.FLATEDECODE);
			image.setPaletteUsed(false);
			image.setColorUsed(true);
			image.setIsColor(true);
		}

		/// <summary>
		/// The image decoded and encoded as JPEG at the quality of the settings.
		/// </summary>
		protected LogicalImageJPEG loadAsJPEG(RenderingContext rc)
		{
			using (Image decoded = BitmapConverter.decode(_data, 1))
			using (Bitmap argb = BitmapConverter.toArgb(decoded, getDPI()))
			using (Bitmap rgb = BitmapConverter.toRgbOnWhite(argb))
			{
				return BitmapConverter.makeJPEG(rgb, resample(rc, rgb));
			}
		}
	}
}
