/*
 * Serializable subclass of IbexException that is raised without a message.
 */
namespace ibex4.exceptions
{
	[System.SerializableAttribute]
	public class EvaluationExpiredException : IbexException
	{
		public EvaluationExpiredException()
			: base()
		{
		}
	}
}
