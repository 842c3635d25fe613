/*
 * Turns image bytes into logical images for PDF output, and fetches those bytes from web,
 * resource, in-memory, inline data or file sources. DataLoader picks a source by the form of the
 * name and hands the work to LanguageSpecificImageLoader, which returns raw bytes and remembers
 * the response's MIME type. The GIF loader expands 8-bit indexed pixels into Flate-compressed RGB
 * and builds a separate soft-mask image from the alpha channel through SMask_ImageLoader. The JPEG
 * loader walks the file's segments to learn its colour space, can resample to a requested DPI, and
 * otherwise passes the JPEG bytes through under DCTDECODE.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Net;
using System.Reflection;

using System.Drawing.Printing;
using System.Runtime.InteropServices;


using ibex4.constants;
using ibex4.renderer;
using ibex4.logical;
using ibex4.collections;
using ibex4.utils.helpers;
using ibex4.regularex;
using ibex4.destinations.pdf;
using ibex4.logging;
using ibex4.utils.security;

using ibex4.formattingobjects;

namespace ibex4.imageloaders
{
	/// <summary>
	/// Loads GIFs whose decoded pixel format is 8bpp indexed, emitting an RGB image plus an
	/// optional alpha soft mask.
	/// </summary>
	internal class GIFImageLoader_8Bpp_Indexed : BaseImageLoader
	{
		/// <summary>
		/// Created fresh on each Load call; it is the first entry of the returned list and the
		/// parent of the soft mask.
		/// </summary>
		LogicalImageGIF_8bpp_Indexed _image = null;

		//--------------------------------------------------------------------------
		private static readonly byte[] GIF87 = new byte[] { 71, 73, 70, 56, 55 }; // "GIF87"
		private static readonly byte[] GIF89a = new byte[] { 71, 73, 70, 56, 57, 97 }; // "GIF89a"

		/// <summary>
		/// Two checks in order: the start must match one of the GIF header prefixes, and only then
		/// is it decoded to test that the pixel format is 8bpp indexed.
		/// </summary>
		public static bool supports(byte[] start)
		{
			if (BaseImageLoader.partialMatch(GIF87, start) == false && BaseImageLoader.partialMatch(GIF89a, start) == false)
			{
				return false;
			}

			// The whole of start is decoded, so the caller must pass enough bytes for GDI+ to read
			// the image, not just the header.
			System.IO.MemoryStream ms = new MemoryStream(start, 0, start.Length);
			System.Drawing.Image image = Image.FromStream(ms);
			System.Drawing.Imaging.PixelFormat fmt = image.PixelFormat;

			if (fmt == PixelFormat.Format8bppIndexed)
			{
				return true;
			}
			return false;
		}

		private MemoryStream _idat = new MemoryStream();

		public GIFImageLoader_8Bpp_Indexed(byte[] stream, String fileName) : base(stream, fileName) { }

		public override ExtendedList<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
		{
			_image = new LogicalImageGIF_8bpp_Indexed();

			// Holds one RGB triplet per pixel and one alpha byte per pixel, kept in separate
			// buffers.
			System.IO.MemoryStream ms = new MemoryStream(_data, 0, _data.Length);
			System.Drawing.Image image = Image.FromStream(ms);

			System.Drawing.Bitmap bitmap = null;

			if (image is System.Drawing.Bitmap)
			{
				bitmap = (System.Drawing.Bitmap)image;
			}

			_image.setHeightPixels(image.Height, image.VerticalResolution);
			_image.setWidthPixels(image.Width, image.HorizontalResolution);
			_image.setColorPalette(image.Palette);

			// The names are crossed: w holds the height and h the width, so the outer loop walks
			// rows and the inner loop walks columns. Both buffers come out in row-major order.
			int w = _image.getHeightPixels();
			int h = _image.getWidthPixels();
			byte[] data = new byte[w * h * 3];
			// For a 4x3 image (width 4, height 3) data is 36 bytes and this alpha buffer is 12
			// bytes.
			_raw_alpha_bytes = new byte[w * h];

			int k = 0;
			
			for (int row = 0; row < w; row++)
			{
				for (int col = 0; col < h; col++)
				{
					// bitmap stays null when the decoded image is not a Bitmap, so this loop needs
					// the Bitmap case.
					Color c = bitmap.GetPixel(col, row);
					data[k++] = c.R;
					data[k++] = c.G;
					data[k++] = c.B;
					_raw_alpha_bytes[row * h + col] = c.A;
				}
			}

			// If compression throws IndexOutOfRangeException, the uncompressed RGB bytes are
			// stored and no filter is set, so readers treat the data as raw.
			bool compressionWorked = false;
			try
			{
				data = ibex4.destinations.pdf.Flate.compress(data);
				compressionWorked = true;
			} 
			catch (System.IndexOutOfRangeException) { }

			_image.setData(data);
			
			if (compressionWorked == true)
			{
				_image.setFilter(eImageFilter.FLATEDECODE);
			}

			_image.setIsColor(true);
			// The pixels were expanded to RGB above, so the image is not marked indexed even
			// though its pixel format says 8bpp indexed.
			_image.setIsIndexed(false);

			// setup the main image

			ExtendedList<LogicalImage> ret = new ExtendedList<LogicalImage>();
			// The main image always comes first in the list; the soft mask, if any, follows it.
			ret.Add(_image);

			// create the alpha mask image
			SMask_ImageLoader smask_imageLoader = new SMask_ImageLoader(_image, getFileName(), (int)image.HorizontalResolution, (int)image.VerticalResolution, _raw_alpha_bytes);
			
			// create the alpha mask image
			ExtendedList<LogicalImage> smaskList = smask_imageLoader.Load(rc, containing_fo, false, 1);

			// The mask loader returns null only when it has no alpha bytes, which cannot happen
			// here because the buffer was just filled.
			if (smaskList != null && smaskList.Count > 0)
			{
				LogicalImageSMask smask = (LogicalImageSMask)smaskList[0];
			
				// add the alpha mask image to the main image
				_image.setSMask(smask);

				// add the alpha image to the collection of all images created for this fo
				ret.Add((LogicalImage)smask);
			}
			return ret;
		}
	}

	/// <summary>
	/// A GIF logical image fixed to the 8bpp indexed pixel format.
	/// </summary>
	internal class LogicalImageGIF_8bpp_Indexed : LogicalImageGIF
	{
		public LogicalImageGIF_8bpp_Indexed()
		{
			setPixelFormat(PixelFormat.Format8bppIndexed);
		}

		/// <summary>
		/// Always asks for a transparency group, since these images carry a soft mask.
		/// </summary>
		public override bool getUseTransparencyGroup()
		{
			return true;
		}
	}

	


	/// <summary>
	/// Builds a greyscale, Flate-compressed soft-mask image from per-pixel alpha bytes, sized to
	/// match its parent image.
	/// </summary>
	internal class SMask_ImageLoader : BaseImageLoader
	{
		LogicalImageSMask _image = null;
		/// <summary>
		/// Supplies the pixel width, height and bits per component, so the mask lines up with the
		/// image it masks.
		/// </summary>
		LogicalImage _parent_image;
		int _parent_dpi_y_axis;
		int _parent_dpi_x_axis;


		/// <summary>
		/// The base gets no data; the alpha bytes are handed over separately, and the name gets
		/// "shadow" appended so it differs from the parent's.
		/// </summary>
		public SMask_ImageLoader(LogicalImage parent_image, String fileName, int parent_dps_x, int parent_dps_y, byte[] raw_alpha_bytes) : base(null, fileName + "shadow")
		{
			_parent_image = parent_image;
			_parent_dpi_x_axis = parent_dps_x;
			_parent_dpi_y_axis = parent_dps_y;
			_raw_alpha_bytes = raw_alpha_bytes;
		}

		public override ExtendedList<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
		{
			// With no alpha bytes there is no mask, and the caller receives null instead of an
			// empty list.
			if (_raw_alpha_bytes == null)
				return null;

			_image = new LogicalImageSMask();
			// Pixel sizes come from the parent, but the resolutions come from the values passed
			// in, so both must describe the same image.
			_image.setHeightPixels(_parent_image.getHeightPixels(), _parent_dpi_y_axis);
			_image.setWidthPixels(_parent_image.getWidthPixels(), _parent_dpi_x_axis);
			_image.setBitsPerSample(_parent_image.getBitsPerComponent());
			// Unlike the GIF loader, a compression failure here is not caught and passes to the
			// caller.
			_image.setData(Flate.compress(_raw_alpha_bytes));
			_image.setFilter(eImageFilter.FLATEDECODE);
			_image.setIsColor(false);

			ExtendedList<LogicalImage> ret = new ExtendedList<LogicalImage>();
			ret.Add(_image);
			return ret;
		}
	}


	//
	// control how the image data is retrieved from the data:, http:, https: or file: URL
	//
	internal class DataLoader
	{
		/// <summary>
		/// Each prefix picks a loading path. The inline prefixes all begin with
		/// DATA_URL_INLINE_PREFIX, so they must be tested before it.
		/// </summary>
		public static string RESOURCE_PREFIX = "resource:";
		public const string DATA_URL_INMEMORY_PREFIX = "data:application/ibex-image,";
		public const string DATA_URL_IMAGE_INLINE_PREFIX = "data:image/";
		public const string DATA_URL_INLINE_PREFIX = "data:";

		/// <summary>
		/// Copied from the helper after a load that ends without an exception; after a failure it
		/// keeps the value from the previous call.
		/// </summary>
		protected string _lastMimeType;

		/// <summary>
		/// Tries the sources in a fixed order: http/https/file URL, embedded resource, in-memory
		/// key, inline image, local file, then each base URI. It returns null when nothing is
		/// found, and logs failures instead of throwing.
		/// </summary>
		public byte[] getImageDataFromURL(RenderingContext rc, string fileName)
		{
			string newfilename = fileName;

			byte[] data = null;
			LanguageSpecificImageLoader lsil = new LanguageSpecificImageLoader();
			
			try
			{
				// Matching URLs are fetched over the network with credentials and proxy from the
				// rendering context.
				RegexWrapper pattern = rc.getRegexWrapperFactory().make(RE.qualifiedURL_HTTP_OR_HTTPS_OR_FILE);
				
				if (pattern.getIsMatch(newfilename) == true)
				{
					data = lsil.loadFromHttpOrHttps(rc, newfilename);
				}
				else
				{
					if (newfilename.StartsWith(RESOURCE_PREFIX))
					{
						
						data = lsil.loadFromResource(newfilename);
						
					}

					else if (newfilename != null && newfilename.StartsWith(DATA_URL_INMEMORY_PREFIX))
					{
						data = lsil.loadFromMemory(rc, newfilename);
	                }
					else if (newfilename != null && newfilename.StartsWith(DataLoader.DATA_URL_IMAGE_INLINE_PREFIX))
					{
						data = lsil.loadFromInline(rc, newfilename);
					}
					else if (IOHelper.FileExists(newfilename))
					{
						data = lsil.loadLocalFile(rc, newfilename);
					}
					else
					{
						// the following is Inefficient
						// - it attempts to load using every base uri that exists.
	                    // an alternative is to record only the one that has been successful,
						// (actually found) and if subsequent loads are necessary to use that - this 
						// would mean 1 load attempt instead 75

						bool foundImage = false;

						// Collects every combined URI tried, so failures can be reported once the
						// search ends.
						ExtendedList<object> locationsTried = new ExtendedList<object>();

						ibex4.logical.DocumentBase doc = rc.getDocument();
						if (doc != null)
						{  
							// Each base URI is tried in list order, and the first one that yields
							// non-null data wins.
							ExtendedList<object> baseURIList = doc.getBaseUri_XML();

							// use a map to guarantee unique path
							ExtendedMap<object, object> baseURIMap = new ExtendedMap<object, object>();

							// for each unique URL
							foreach (string baseURI in baseURIList)
							{
								// The map skips repeated base URIs, so each distinct base is
								// fetched at most once.
								if (baseURIMap.ContainsKey(baseURI) == false)
								{
									baseURIMap[baseURI] = baseURI;

									try 
									{
										// An exception from one base URI only moves on to the
										// next; the outer handlers never see it.
										data = lsil.loadFromBaseURI(rc, locationsTried, baseURI, newfilename);

										if (data != null)
										{
											foundImage = true;
											break;
										}
									}
									catch (Exception)
									{
										continue;
									}
								}
							}
						}
						if (foundImage == false)
						{
							Logger.getLogger().warning("Could not load image '"+newfilename+"'");

							// try each location once only
							ExtendedMap<object, object> locationsMap = new ExtendedMap<object, object>();

							// A location is warned about only once, even if several bases combined
							// to the same URI.
							foreach (string location in locationsTried)
							{
								if (locationsMap.ContainsKey(location) == false)
								{
									Logger.getLogger().warning("image not found at "+location);
									locationsMap[location] = location;
								}
							}
						}
					}
				}
				_lastMimeType = lsil.getLastMimeType();
			}
			catch (System.Net.WebException web_ex)
			{
				// A timeout gets an extra hint naming the configured WebRequestTimeout in
				// milliseconds.
				if (web_ex.Status == System.Net.WebExceptionStatus.Timeout)
				{
					Logger.getLogger().warning("Failed to load image from '"+fileName+"' error is ["+web_ex.Message+"] Timeout is set to "+rc.Settings.WebRequestTimeout+@"ms. The timeout can be set by changing document.Settings.WebRequestTimeout");
				}
				else
				{
					Logger.getLogger().warning("Failed to load image from '"+fileName+"' error is ["+web_ex.Message+"]");
				}
			}
			catch (Exception ex)
			{
				Logger.getLogger().warning("Failed to load image from '"+fileName+"' error is ["+ex.Message+"]",ex);
			}

			return data;
		}

		//
		// control how the image data is retrieved from the data:, http:, https: or file: URL
		//
		public byte[] getAnyDataFromURL(RenderingContext rc, string fileName)
		{
			// Like getImageDataFromURL, but also accepts generic data: URLs of any MIME type. It
			// does not drop repeated base URIs or repeated warnings.
			string newfilename = fileName;

			byte[] data = null;
			LanguageSpecificImageLoader lsil = new LanguageSpecificImageLoader();
			
			try
			{
				RegexWrapper pattern = rc.getRegexWrapperFactory().make(RE.qualifiedURL_HTTP_OR_HTTPS_OR_FILE);
				
				if (pattern.getIsMatch(newfilename) == true)
				{
					data = lsil.loadFromHttpOrHttps(rc, newfilename);
				}
				else
				{
					if (newfilename.StartsWith(RESOURCE_PREFIX))
					{
						
						data = lsil.loadFromResource(newfilename);
						
					}

					else if (newfilename != null && newfilename.StartsWith(DATA_URL_INMEMORY_PREFIX))
					{
						data = lsil.loadFromMemory(rc, newfilename);
					}
					else if (newfilename != null && newfilename.StartsWith(DataLoader.DATA_URL_IMAGE_INLINE_PREFIX))
					{
						data = lsil.loadFromInline(rc, newfilename);
					}
					else if (newfilename != null && newfilename.StartsWith(DATA_URL_INLINE_PREFIX))
					{
						// Must stay after the two more specific data: tests, because every data:
						// URL would match this prefix.
						data = lsil.loadAnyTypeFromInline(rc, newfilename);
					}
					else if (IOHelper.FileExists(newfilename))
					{
						data = lsil.loadLocalFile(rc, newfilename);
					}
					else
					{
						// the following is Inefficient
						// - it attempts to load using every base uri that exists.
						// an alternative is to record only the one that has been successful,
						// (actually found) and if subsequent loads are necessary to use that - this 
						// would mean 1 load attempt instead 75

						bool foundImage = false;

						ExtendedList<object> locationsTried = new ExtendedList<object>();

						ibex4.logical.DocumentBase doc = rc.getDocument();
						if (doc != null)
						{
							ExtendedList<object> baseURIList = doc.getBaseUri_XML();

							// for each unique URL
							foreach (string baseURI in baseURIList)
							{
								// Without a map, a base URI that appears twice in the list is
								// fetched twice.
								try 
								{
									data = lsil.loadFromBaseURI(rc, locationsTried, baseURI, newfilename);
									if (data != null)
									{
										foundImage = true;
										break;
									}
								}
								catch (Exception)
								{
									continue;
								}
							}
						}
						if (foundImage == false)
						{
							Logger.getLogger().warning("Could not load image '"+newfilename+"'");
							// Each tried location is logged as is, so repeated entries produce
							// repeated warnings.
							foreach (string location in locationsTried)
							{
								Logger.getLogger().warning("image not found at "+location);
							}
						}
					}
				}
				_lastMimeType = lsil.getLastMimeType();
			}
			catch (System.Net.WebException web_ex)
			{
				if (web_ex.Status == System.Net.WebExceptionStatus.Timeout)
				{
					Logger.getLogger().warning("Failed to load image from '"+fileName+"' error is ["+web_ex.Message+"] Timeout is set to "+rc.Settings.WebRequestTimeout+@"ms. The timeout can be set by changing document.Settings.WebRequestTimeout");
				}
				else
				{
					Logger.getLogger().warning("Failed to load image from '"+fileName+"' error is ["+web_ex.Message+"]");
				}
			}
			catch (Exception ex)
			{
				Logger.getLogger().warning("Failed to load image from '"+fileName+"' error is ["+ex.Message+"]",ex);
			}

			return data;
		}
	}

	//
	// supports loading of image data from any of the file specific locations
	//
	internal class LanguageSpecificImageLoader
	{
		/// <summary>
		/// Set only by loadFromHttpOrHttps, from the response's ContentType.
		/// </summary>
		private string _lastMimeType;

		/// <summary>
		/// Chunk size for stream copying. For a 25000-byte stream the reads return 10240, 10240,
		/// 4520 and then 0, which ends the loop.
		/// </summary>
		const int BUFFER_SIZE = 10240;
		
		// reads a stream to end
		private byte[] getBytesFromStream(Stream stream)
		{
			// Copies until Read returns 0, so the result holds every remaining byte whatever the
			// stream's own chunking.
			MemoryStream mstream = new MemoryStream();
			byte[] b = new byte[BUFFER_SIZE];
			
			int bytesRead = 0;
			
			bytesRead = stream.Read(b, 0, BUFFER_SIZE);
			while (bytesRead > 0)
			{
				mstream.Write(b, 0, bytesRead);
				bytesRead = stream.Read(b, 0, BUFFER_SIZE);
			}

			byte[] ret = mstream.ToArray();
			return ret;
		}

		public string getLastMimeType()
		{
			return _lastMimeType;
		}

		/// <summary>
		/// Failures while setting the timeout or credentials are logged and the request is still
		/// returned, so the caller always gets a usable request object.
		/// </summary>
		private System.Net.WebRequest makeCredentialedWebRequest(RenderingContext rc, Credentials cred, Uri uri)
		{
			System.Net.WebRequest request = System.Net.WebRequest.Create(uri);
			try
			{
				// Some WebRequest types throw NotImplementedException for Timeout; the request
				// then uses its default.
				request.Timeout = rc.Settings.WebRequestTimeout;
			}
			catch (NotImplementedException)
			{
				Logger.getLogger().info("unable to set webrequest timeout");
			}
			
			try
			{
				request.PreAuthenticate = true;

				// A null Credentials object means the process's default network credentials are
				// used.
				if (cred == null)
				{
					Logger.getLogger().info("accessing "+uri.ToString()+" using default network credentials");
					request.Credentials = System.Net.CredentialCache.DefaultCredentials;
				}
				else
				{
					// Changes the caller's Credentials object in place, so later uses of it also
					// see an empty user name.
					if (cred.userName == null)
					{
						cred.userName = "";
					}
					Logger.getLogger().info("accessing "+uri.ToString()+" using username "+cred.userName);

					request.Credentials = new System.Net.NetworkCredential(cred.userName, cred.password, cred.domain);
				}
			}
			catch (Exception ex)
			{
				Logger.getLogger().info("unable to set webrequest credentials: "+ex.Message);
			}

			return request;		
		}

		public byte[] loadFromHttpOrHttps(RenderingContext rc, string url)
		{
			Uri uri = new Uri(url);
			Logger.getLogger().info("Loading image file from uri:"+url);
			// Credentials are looked up per URL through the rendering context.
			Credentials cred = rc.getCredentials(url);

			System.Net.WebRequest webRequest = makeCredentialedWebRequest(rc, cred, uri);
			// The proxy is applied after the request is built, and only when the context supplies
			// one.
			System.Net.IWebProxy proxy = rc.getWebProxy();
			if (proxy != null)
			{
				webRequest.Proxy = proxy;
			}
			// Both the response and its stream are disposed once the bytes are copied, even if the
			// copy throws.
			using (System.Net.WebResponse response = webRequest.GetResponse())
			using (Stream receiveStream = response.GetResponseStream())
			{
				_lastMimeType = response.ContentType;
				if (_lastMimeType == null)
				{
					Logger.getLogger().info("mime type returned is null");
				}
				else
				{
					Logger.getLogger().info("mime type returned is \""+this._lastMimeType+"\"");
				}
			
				byte[] data = getBytesFromStream(receiveStream);
				return data;
			}
		}

		/// <summary>
		/// Reads an embedded manifest resource named by the text after "resource:". For
		/// "resource:a.b.png" the key is "a.b.png".
		/// </summary>
		public byte[] loadFromResource(string url)
		{
			byte[] data = null;
			// A bare "resource:" with nothing after it is rejected with a warning and gives null.
			if (url.Length < DataLoader.RESOURCE_PREFIX.Length+1)
			{
				Logger.getLogger().warning("image source '"+url+"' is not valid");
			}
			else
			{
				string virtual_Key_of_resource = url.Substring(DataLoader.RESOURCE_PREFIX.Length);
						
				// Only the assembly containing this code is searched.
				Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
				System.IO.Stream file = thisExe.GetManifestResourceStream(virtual_Key_of_resource);
				if (file == null)
				{				
					Logger.getLogger().warning("cannot find image for '" + url + "'");
				}
				else
				{
					file.Position = 0;        
					data = getBytesFromStream(file);
				}
			}
			return data;
		}

		/// <summary>
		/// Resolves "data:application/ibex-image,&lt;key&gt;" against images registered by name on
		/// the document.
		/// </summary>
		public byte[] loadFromMemory(RenderingContext rc, string url)
		{
			byte[] data = null;
			if (url.StartsWith(DataLoader.DATA_URL_INMEMORY_PREFIX) == false)
			{
				Logger.getLogger().warning("the url "+url.Substring(0, Math.Min(30, url.Length))+"... is invalid, data urls must start with data:application/ibex-image,");
				return null;
			}

			// A URL that is exactly the prefix has no key and is rejected.
			if (url.Length == DataLoader.DATA_URL_INMEMORY_PREFIX.Length)
			{
				Logger.getLogger().warning("the url "+url.Substring(0, Math.Min(30, url.Length))+"... is invalid, data urls must start with data:application/ibex-image, followed by the image key");
				return null;
			}

			// Surrounding whitespace is trimmed, so "data:application/ibex-image, logo " looks up
			// "logo".
			string imageKey = url.Substring(DataLoader.DATA_URL_INMEMORY_PREFIX.Length);
			if (imageKey != null)
			{
				imageKey = imageKey.Trim();
			}

			Logger.getLogger().info("looking for image with key "+imageKey);

			ibex4.logical.DocumentBase doc = rc.getDocument();
			// Named images are only held by FODocument_Implementation; with any other document
			// type this returns null without a warning.
			if (doc is FODocument_Implementation)
			{
				ibex4.logical.FODocument_Implementation myh4fodoc = (ibex4.logical.FODocument_Implementation)doc;
				data = myh4fodoc.getNamedImage(imageKey);

				if (data == null)
				{
					Logger.getLogger().info("failed to find image ["+imageKey+"]");
				}
			}
			return data;
		}

		/// <summary>
		/// Reads the whole file into memory; a missing or unreadable file throws to the caller.
		/// </summary>
		public byte[] loadLocalFile(RenderingContext rc, string url)
		{
			byte[] data = null;
						
			using (FileStream fs = new FileStream(url, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			{
				data = getBytesFromStream(fs);
				
				fs.Close();
			}

			return data;
		}

		/// <summary>
		/// Always uses default credentials and no proxy, unlike loadFromHttpOrHttps.
		/// </summary>
		private byte[] loadUsingURI(RenderingContext rc, Uri uri)
		{
			byte[] data = null;
			
			System.Net.WebRequest request = makeCredentialedWebRequest(rc, null, uri);
			System.Net.WebResponse response = request.GetResponse();


			using (Stream stream = response.GetResponseStream())
			{
				data = getBytesFromStream(stream);
			}
		
			return data;
		}

		/// <summary>
		/// Combines a base URI with a relative name and fetches the result. Returns null for an
		/// empty base or on platforms other than Windows and Linux.
		/// </summary>
		public byte[] loadFromBaseURI(RenderingContext rc, ExtendedList<object> locationsTried, string baseURI, string url)
		{
			if (StringHelper.empty(baseURI))
			{
				return null;
			}
			else if(RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				baseURI = IOHelper.stripFileNameLeavingPath(baseURI);
				URIHelper uriHelper = new URIHelper(baseURI);
				Uri uri = uriHelper.combine(url);
				// Recorded before the fetch, so a location that throws still appears in the
				// not-found warnings.
				locationsTried.push_back(uri.ToString());
			
				byte[] data = loadUsingURI(rc, uri);
				return data;
			}
			else if(RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
			{
				baseURI = IOHelper.stripFileNameLeavingPath(baseURI);
				// using UriBuilder to translate between linux and windows filepaths
				UriBuilder builder = null;
				try
				{
					// On Linux the base is made rooted first, so the UriBuilder below gets an
					// absolute path.
					if(!IOHelper.isPathRooted(baseURI))
					{
						baseURI = IOHelper.makeRooted(baseURI);
					}
					baseURI = IOHelper.stripFileNameLeavingPath(baseURI);
					// An absolute Unix path is given the file scheme explicitly. Anything else is
					// handed to UriBuilder to parse as a URI.
					if(baseURI.StartsWith("/"))
					{
						builder = new UriBuilder("file", baseURI);
					}
					else
					{
						builder = new UriBuilder(baseURI); 
					}
					
					URIHelper uriHelper = new URIHelper(baseURI, builder);
					Uri uri = uriHelper.combine(url);
					locationsTried.push_back(uri.ToString());
				
					byte[] data = loadUsingURI(rc, uri);
					return data;
				}
				catch(Exception ex)
				{
					// Any failure on this path, including the fetch itself, is written to the
					// console and turned into null, so the caller moves on to the next base.
					Console.WriteLine("caught ex making uribuilder "+ex.Message);
					return null;
				}
			}
			else
				return null;
		}

		// THIS TAKES A lot of RESOURCES!!!!
		public byte[] loadFromInline(RenderingContext rc, string url)
		{
			// Accepts "data:image/<format>[;]base64,<data>" for the listed formats and returns the
			// decoded bytes.
			byte[] data = null;
			if (url.StartsWith(DataLoader.DATA_URL_IMAGE_INLINE_PREFIX) == false)
			{
				Logger.getLogger().warning("the url "+url.Substring(0, Math.Min(30, url.Length))+"... is invalid, data urls must start with data:image/");
				return null;
			}
			// For "data:image/png;base64,AAAA" the text left here is "png;base64,AAAA".
			string urlptr = url.Substring(DataLoader.DATA_URL_IMAGE_INLINE_PREFIX.Length);

			string[] acceptedFormats = new string[]
			{
				"jpeg",
				"jpg",
				"gif",
				"bmp",
				"x-tiff",
				"png"
			};

			bool gotFormat = false;
			// The first matching format is stripped, which leaves ";base64,AAAA" in the example
			// above.
			foreach (string acceptedFormat in acceptedFormats)
			{
				if (urlptr.StartsWith(acceptedFormat))
				{
					urlptr = urlptr.Substring(acceptedFormat.Length);
					gotFormat = true;
					break;
				}
			}

			if (gotFormat == false)
			{
				Logger.getLogger().warning("the url "+url.Substring(0, Math.Min(30, url.Length))+"... is invalid, data urls must start with data:image/");
				return null;
			}

			// The semicolon is optional, so "data:image/pngbase64,AAAA" is also accepted.
			if (urlptr[0] == ';')
			{
				urlptr = urlptr.Substring(1);
			}


			// Other parameters, such as a charset, fail this check and give null.
			if (urlptr.StartsWith("base64,") == false)
			{
				Logger.getLogger().info("only inline images in base64 format are supported, expecting \"data:image/;base64,");
				return null;
			}

			urlptr = urlptr.Substring("base64,".Length);

			// Invalid base64 throws FormatException, which the DataLoader methods log as a load
			// failure.
			data = Convert.FromBase64String(urlptr);
			return data;
		}

		// THIS TAKES A lot of RESOURCES!!!!
		public byte[] loadAnyTypeFromInline(RenderingContext rc, string url)
		{
			// Accepts any data: URL that contains "base64", whatever its MIME type.
			byte[] data = null;

			if (url.StartsWith(DataLoader.DATA_URL_INLINE_PREFIX) == false)
			{
				return null;
			}
			url = url.Substring(DataLoader.DATA_URL_INLINE_PREFIX.Length);

			string isBase64Encoded = "base64";
			// The first occurrence anywhere is used. For "data:application/pdf;base64, AAAA" the
			// text after it is ", AAAA", and the loop below trims it to "AAAA".
			int idxBase64Detected = url.IndexOf(isBase64Encoded);

			if (idxBase64Detected < 0)
			{
				Logger.getLogger().info("processing inline src containing data: did not find \""+isBase64Encoded+"\"");
				return null;
			}

			// move past detected base64
			url = url.Substring(idxBase64Detected + isBase64Encoded.Length);
			// delete spaces and commas
			while (url.Length > 0 && (url.StartsWith(",") || url.StartsWith(" ")))
				url = url.Substring(1);


			// Only leading commas and spaces are removed; any other text before the payload makes
			// this throw.
			data = Convert.FromBase64String(url);
			return data;
		}
	}

	// base class
	internal abstract class VariableQualityImageLoader : BaseImageLoader
	{
		// variables of interest
		public const float HIGHEST_QUALITY = 100.0f;
		/// <summary>
		/// These levels are not read in the code shown; getQuality takes its value from the
		/// settings.
		/// </summary>
		public const float MIDDLE_QUALITY = 60;
		public const float LOWEST_QUALITY = 1;
		public const float DEFAULT_QUALITY = 100.0f;

		// -1 is none
		int _userSpecifiedDPI = -1;

		/// <summary>
		/// Adds JPEG re-encoding at the configured quality and an optional target DPI for loaders
		/// that resample.
		/// </summary>
		public VariableQualityImageLoader(byte[] data, String fileName) : base(data, fileName) { }

		protected long getQuality(RenderingContext rc)
		{
			return rc.Settings.ImageQuality;
		}
		
		/// <summary>
		/// Any value other than -1 makes JPEGImageLoader.postLoad resample the bitmap to this DPI.
		/// </summary>
		public void setDPI(int dpi)
		{
			_userSpecifiedDPI = dpi;
		}

		protected int getDPI()
		{
			return _userSpecifiedDPI;
		}
		
		/// <summary>
		/// Re-encodes the bitmap as JPEG at the settings' ImageQuality and logs the resulting size.
		/// </summary>
		protected byte[] resample(RenderingContext rc, System.Drawing.Bitmap bitmap)
		{
			// The parameterless EncoderParameters has exactly one slot, which the quality
			// parameter fills.
			EncoderParameters ep = new EncoderParameters();
			ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, getQuality(rc));
			// getEncoderInfo is inherited and returns the codec for the given MIME type.
			ImageCodecInfo ici = getEncoderInfo("image/jpeg");
			
			MemoryStream ms = new MemoryStream();
			bitmap.Save(ms, ici, ep);
			byte[] ret = ms.ToArray();
			if (ret != null)
			{
				StringBuilder msg = new StringBuilder();
				msg.AppendFormat("size of image {0} at quality {1} is {2} bytes", getFileName(), getQuality(rc), ret.Length);
				Logger.getLogger().info(msg.ToString());
			}

			return ret;
		}
	}


	/// <summary>
	/// Loads JPEGs by keeping their encoded bytes for DCT decoding, after reading the colour space
	/// from the frame header.
	/// </summary>
	internal class JPEGImageLoader : VariableQualityImageLoader
	{
		// --------------------------------------------------------------------------
		private static readonly byte[] MN = new byte[]{(byte)0xFF, (byte)0xD8};
		/// <summary>
		/// Every segment begins with this marker byte; anything else ends the segment walk.
		/// </summary>
		private static readonly byte SEGMENT_START = (byte)0xFF;
		private static readonly byte SEGMENT_APP0 = (byte)0xE0;
		private static readonly byte SEGMENT_SOF0 = (byte)0xC0; // Start Of Frame N0
		private static readonly byte SEGMENT_SOF1 = (byte)0xC1; // N1
		private static readonly byte SEGMENT_SOF2 = (byte)0xC2; // N2
		private static readonly byte END_OF_INFO = (byte)0xD9;
		
		/// <summary>
		/// Set once a frame header is parsed; it is not read in the code shown.
		/// </summary>
		private bool _start_of_frame_marker_found = false;

	
		/// <summary>
		/// A single instance per loader, so each loader should load one image.
		/// </summary>
		protected LogicalImageJPEG _image = new LogicalImageJPEG();

		public JPEGImageLoader(byte[] data, string fileName) : base(data, fileName) { }

		/// <summary>
		/// Segment types set to 1 have no length field and carry no data, so the walk skips past
		/// just their marker bytes.
		/// </summary>
		static readonly int[] _emptyTypes = new int[256];
		
		static JPEGImageLoader()
		{
			_emptyTypes[0x01] = 1;
			_emptyTypes[0xD0] = 1;
			_emptyTypes[0xD1] = 1;
			_emptyTypes[0xD2] = 1;
			_emptyTypes[0xD3] = 1;
			_emptyTypes[0xD4] = 1;
			_emptyTypes[0xD5] = 1;
			_emptyTypes[0xD6] = 1;
			_emptyTypes[0xD7] = 1;
		}

		/// <summary>
		/// Checks only the two-byte start-of-image marker; colour space and size are read later in
		/// postLoad.
		/// </summary>
		public static bool supports(byte[] stream)
		{
			return BaseImageLoader.partialMatch(MN, stream);
		}

		/// <summary>
		/// Colour flags are OR-ed in while segments are read. postLoad tests grayscale first, then
		/// CMYK, and treats anything else as RGB.
		/// </summary>
		private int _flags;

		private const int FLAGS_GRAYSCALE = 0x01;
		private const int FLAGS_CYMK = 0x02;
		private const int FLAGS_RGB = 0x04;

		/// <summary>
		/// Component counts as stored in the frame header. They are not used in the code shown;
		/// readStartOfFrame0 matches on literal counts.
		/// </summary>
		public const int JPEG_COLORSPACE_GRAYSCALE = 0x01;
		public const int JPEG_COLORSPACE_RBG = 0x03;
		public const int JPEG_COLORSPACE_CMYK = 0x04;

		/// <summary>
		/// Walks segments from just after the start marker until the first frame header, the end
		/// marker, or a byte that is not a marker. Only APP0 and frame headers are parsed.
		/// </summary>
		private void iterateOverSegments(System.Drawing.Image image)
		{
			// move the pointer past the start of image 2 bytes
			setOffset(MN.Length);

			bool found_start_of_frame0 = false;

			while (found_start_of_frame0 == false)
			{
				byte segment_start = readByte();
				if (segment_start != SEGMENT_START)
				{
					break;
				}

				byte segment_type = readByte();

				// Padding
				if (segment_type == 0xFF)
				{
					// Runs of fill bytes equal to the marker value are skipped until the real
					// segment type appears.
					while (segment_type == 0xFF)
					{
						segment_type = readByte();
					}
				}

				if (segment_type == END_OF_INFO)
				{
					break;
				}

				bool needsDataRead = true;

				if (segment_type >= 0 && segment_type <= 255)
				{
					needsDataRead = _emptyTypes[segment_type] == 0;
				}

				if (needsDataRead)
				{
					// The length counts its own two bytes, which were just read. With the offset
					// now 6 and a length of 16, the next segment starts at 6 + 16 - 2 = 20.
					int length = readUnsignedShort16();
					int offsetAtNextSegment = getOffset() + length - 2;

					if (segment_type == SEGMENT_APP0)
					{
						readAPP0();
					}
					else if (segment_type == SEGMENT_SOF0 || segment_type == SEGMENT_SOF1 || segment_type == SEGMENT_SOF2)
					{
						// Start Of Frame N
						readStartOfFrame0();
						found_start_of_frame0 = true;
					}
					// Jumps to the computed position whatever the parser consumed, so a short read
					// inside a segment cannot misalign the walk.
					setOffset(offsetAtNextSegment);
				}
			}

			// Without a frame header the colour space is unknown. The decoded bitmap's palette is
			// then the only way grayscale gets detected; otherwise no flag is set and the image is
			// treated as RGB.
			if (found_start_of_frame0 == false)
			{
				StringBuilder msg = new StringBuilder();
				msg.Append("261").Append(" ").Append("Non-Fatal error parsing jpeg file ").Append(getFileName()).Append(" at offset ").Append(getOffset()-1);
				
				if (image is Bitmap)
				{
					Bitmap bmp = (Bitmap)image;

					PixelFormat format = bmp.PixelFormat;

					// A palette whose Flags equal 0x02 marks the image as grayscale.
					if (bmp.Palette.Flags == 0x02)
					{
						_flags |= FLAGS_GRAYSCALE;
					}
				}
			}
		}

		/// <summary>
		/// Reads past the fixed APP0 fields without keeping any of them; the caller then moves the
		/// offset to the next segment.
		/// </summary>
		private void readAPP0()
		{
			// skip over JFIF identifier Normally "JFIF\0"
			_offset+=5;
			_offset+=1;
			_offset+=1;
			readUnsignedByte();
			
			readUnsignedShort16();
			readUnsignedShort16();
		}
		
		/// <summary>
		/// Reads precision, height and width only to advance the offset. The pixel size stored
		/// later comes from the decoded bitmap instead.
		/// </summary>
		private void readStartOfFrame0()
		{
			_start_of_frame_marker_found = true;
			
			readUnsignedByte(); // Sample Precision
			
			readUnsignedShort16(); // Height
			readUnsignedShort16(); // Width
			
			// Components
			int components_count = readUnsignedByte();
								
			// One component means grayscale, three mean RGB and four mean CMYK; any other count
			// only logs a warning.
			switch (components_count)
			{
				case 0x04: 
					_flags |= FLAGS_CYMK;
					 break;
				case 0x01: 
					_flags |= FLAGS_GRAYSCALE;
					break;
				case 0x03: 
					_flags |= FLAGS_RGB;
					break;
				default:
					Logger.getLogger().warning("Unrecognised color space in JPEG file");
					break;
			}
		} 

		/// <summary>
		/// Always returns exactly one image, set up by postLoad.
		/// </summary>
		public override ExtendedList<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
		{
			postLoad();

			ExtendedList<LogicalImage> ret = new ExtendedList<LogicalImage>();
			ret.Add(_image);
			return ret;
		}

		/// <summary>
		/// Decodes the bytes and reads the colour flags, then resamples and re-encodes the image
		/// when a DPI has been set. It then fills in the logical image's size, palette, pixel
		/// format, colour space and data.
		/// </summary>
		protected virtual void postLoad()
		{
			System.Drawing.Bitmap bitmap = null;

			System.IO.MemoryStream ms = new MemoryStream(_data, 0, _data.Length);
			// The second argument asks GDI+ to apply any embedded colour management while
			// decoding.
			System.Drawing.Image image = Image.FromStream(ms, true);
			
			iterateOverSegments(image);

			if (image is Bitmap)
			{
				bitmap = (Bitmap)image;

				int dpi = getDPI();
				// Without a DPI, or for an 8bpp indexed bitmap, the original JPEG bytes are kept
				// untouched.
				if (dpi != -1)
				{
					// image is already compatible with the pdf palette format, no need to interfere
					if (bitmap.PixelFormat == PixelFormat.Format8bppIndexed)
					{
					}
					else
					{
						// The size is scaled by target DPI over source resolution and truncated:
						// width 3000 at 300 dpi with dpi 150 gives 1500.
						int dest_width = (int)(dpi * bitmap.Width / bitmap.HorizontalResolution);
						int dest_height = (int)(dpi * bitmap.Height / bitmap.VerticalResolution);

						// Get current image based on scaled values
						Bitmap resized_bitmap = new Bitmap(dest_width, dest_height, image.PixelFormat);

						System.Drawing.Graphics graphic = null;
						try 
						{
							graphic = System.Drawing.Graphics.FromImage(resized_bitmap);
						}
						catch (Exception ex)
						{
							string m = ex.Message;

							// Any exception with a non-null message leads to the 24bpp RGB
							// fallback; only a null message rethrows.
							bool scaleDown = false;
							if (m!=null)
							{
								if (m.Equals("A Graphics object cannot be created from an image that has an indexed pixel format."))
								{
									scaleDown = true;
								}
								else
								{
									scaleDown = true;
								}
							}

							if (scaleDown)
							{
								// The fallback bitmap is RGB, so the grayscale flag must no longer
								// apply to the output.
								resized_bitmap = new Bitmap(dest_width, dest_height, PixelFormat.Format24bppRgb);
								graphic = System.Drawing.Graphics.FromImage(resized_bitmap);

								// knock out the grayscale flag if set
								if ((_flags & FLAGS_GRAYSCALE) != 0)
								{
									// FLAGS_GRAYSCALE is bit 0, so decrementing clears it when it
									// is set: 0x05 becomes 0x04.
									_flags--;
								}
							}
							else
							{
								throw;
							}
						}

						// Setting the resolution makes the width and height read below describe
						// the requested DPI.
						resized_bitmap.SetResolution(dpi, dpi);
						
						using (graphic)
						{
							graphic.DrawImage(
								image, 
								new Rectangle(0, 0, resized_bitmap.Width, resized_bitmap.Height), 
								0,0,
								image.Width, image.Height, 
								GraphicsUnit.Pixel);
						}


						// Re-encoded with the default JPEG encoder, not the quality setting used
						// by resample.
						System.IO.MemoryStream newStream = new MemoryStream();
						resized_bitmap.Save(newStream, System.Drawing.Imaging.ImageFormat.Jpeg);
						bitmap = resized_bitmap;
						image = resized_bitmap;
						// Replaces the source bytes, so setData below emits the resampled JPEG.
						_data = newStream.ToArray();
					}
				}
				
				_image.setHeightPixels(bitmap.Height, bitmap.VerticalResolution);
				_image.setWidthPixels(bitmap.Width, bitmap.HorizontalResolution);
				// When no resampling happened, image is still the original decode, so its palette
				// and pixel format are recorded.
				ColorPalette palette = image.Palette;
				_image.setColorPalette(palette);
				_image.setPixelFormat(image.PixelFormat);
				_image.setFilter(eImageFilter.DCTDECODE);
				
				if ((_flags & FLAGS_GRAYSCALE) != 0)
				{
					_image.setIsColor(false);
					_image.setIsGrayScale(true);
					_image.setColorSpace(eColorSpace.DEVICEGRAY);
					
				}
				else
				{
					// Reached only when grayscale is not set, so CMYK wins over RGB when both
					// flags are present.
					if ((_flags & FLAGS_CYMK) != 0)
					{
						_image.setIsColor(true);
						_image.setIsGrayScale(false);
						_image.setColorSpace(eColorSpace.DEVICECMYK);
					}
					else
					{
						// its RGB
						_image.setIsColor(true);
						_image.setColorSpace(eColorSpace.DEVICERGB);
					}
				}
				// Not reached when the decode gives something other than a Bitmap; the logical
				// image is then returned without data or size.
				_image.setData(_data);
			}
		}
	}

}
