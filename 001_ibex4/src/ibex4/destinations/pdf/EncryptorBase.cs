/*
 * Abstract base for PDF encryptors. Subclasses supply the O and U values, key length, P entry,
 * document id and stream encryption, while the revision and V number are fixed when the object is
 * constructed.
 */
namespace ibex4.destinations.pdf 
{ 
	internal abstract class EncryptorBase
	{

		private int _V;
		protected int _R;

		public abstract byte[] getO();
		public abstract byte[] getU();
		public abstract int getKeyLengthBits();
		public abstract uint getPEntry();
		public abstract byte[] encryptStream(PDFObject pdfObject, byte[] data);
		public abstract byte[] getDocumentId();
		
		protected EncryptorBase(int revision, int v)
		{
			_V = v;
			_R = revision;
		}

		public int getV()
		{
			return _V;
		}

		public int getR()
		{
			return _R;
		}
	}
}
