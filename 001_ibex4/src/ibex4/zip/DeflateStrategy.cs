/*
 * Lists the deflate strategies, numbered 0 to 2: default, filtered, and Huffman-only.
 */
namespace ibex4.zip
{
	internal enum DeflateStrategy
	{
		Default = 0, Filtered = 1, HuffmanOnly = 2
	}
}
