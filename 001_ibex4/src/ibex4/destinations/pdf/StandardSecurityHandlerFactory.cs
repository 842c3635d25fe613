/*
 * Chooses the PDF encryptor for a document from the rendering context: EncryptorRevision2 when the
 * context asks for the 40-bit encryptor, otherwise EncryptorRevision3. The second overload does
 * the same and also passes an attribute map to the chosen constructor.
 */
using ibex4.renderer;
namespace ibex4.destinations.pdf 
{ 
	internal abstract class StandardSecurityHandlerFactory
	{
		public static EncryptorBase getHandler(RenderingContext rc, ibex4.logical.DocumentBase doc)
		{
			if (rc.getUsing40BitEncryptor())
			{
				return new EncryptorRevision2(doc);
			}
			else
			{
				return new EncryptorRevision3(doc);
			}
		}

		public static EncryptorBase getHandler(RenderingContext rc, ibex4.logical.DocumentBase doc,
			ibex4.collections.ExtendedMap<string,string> attributes)
		{
			if (rc.getUsing40BitEncryptor())
			{
				return new EncryptorRevision2(doc, attributes);
			}
			else
			{
				return new EncryptorRevision3(doc, attributes);
			}

		}
	}
}
