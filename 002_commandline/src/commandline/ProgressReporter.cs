using ibex4;

/// <summary>
///
/// The <code>ProgressReporter</code> class receives progress reports
/// while a document is being built.
/// 
/// This implementation does not actually report anything.
/// 
/// </summary>
public class ProgressReporter: IProgressCallback
{
	public void Report(float percent_complete)
	{
	}
}
