// Stands in for the TinyPNG tool's worker thread, only named by the first-commit callback delegate.
namespace ObmeMex.TinyPNG
{
	public class TinyPngThread
	{
	}
}
