/*
 * Hands out numbers in sequence from 1; getCurrent returns the next number not yet issued.
 */
namespace ibex4.destinations.pdf 
{ 
	internal class ObjectNumberer
	{
		private int _number = 1;
		
		public int getNext()
		{
			int next = _number;
			_number++;
			return next;
		}
		
		public int getCurrent()
		{
			return _number;
		}
	}
}
