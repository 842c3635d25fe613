using System;
using ibex4.constants;

namespace ibex4.bidi
{
	/// <summary>
	/// The Unicode Bidirectional Algorithm (UAX #9) over an array of bidi types, one per
	/// character of a paragraph: explicit embedding levels and overrides (X1-X10), weak types
	/// (W1-W7), neutral types (N1-N2), implicit levels (I1-I2), and per line the reset of
	/// whitespace levels (L1) and the visual reordering (L2). Mirroring (L4) is offered for
	/// single characters through <see cref="mirror"/>.
	/// Usage: construct, runAlgorithm(), then getReordering(line breaks) / getResultTypes().
	/// </summary>
	internal class BidiReferenceAlgorithm
	{
		/// <summary> the deepest explicit embedding level </summary>
		public const int MAX_DEPTH = 61;

		/// <summary> the types as given, one per character </summary>
		private readonly BidiType[] _initialTypes;

		/// <summary> the paragraph level given, or -1 to take it from the first strong character </summary>
		private readonly int _requestedParagraphLevel;

		/// <summary>
		/// The level actually used. It equals the requested level until runAlgorithm resolves a
		/// request of -1 through P2 and P3.
		/// </summary>
		private int _paragraphEmbeddingLevel;

		/// <summary> number of characters </summary>
		private readonly int _textLength;

		/// <summary> the types after the algorithm has run </summary>
		private BidiType[] _resultTypes;

		/// <summary> the levels after the algorithm has run, before the line rules </summary>
		private int[] _resultLevels;

		/// <summary>
		/// The getters call runAlgorithm through ensureRun when this is still false, so the
		/// paragraph is resolved at most once unless runAlgorithm is called again.
		/// </summary>
		private bool _hasRun = false;

		/// <summary>
		/// Prepare the algorithm for one paragraph.
		/// </summary>
		/// <param name="types">the bidi type of each character</param>
		/// <param name="paragraphEmbeddingLevel">0 for a left-to-right paragraph, 1 for right-to-left,
		/// -1 to determine it from the first strong character (rules P2, P3)</param>
		public BidiReferenceAlgorithm(BidiType[] types, int paragraphEmbeddingLevel)
		{
			// A null array is treated as empty text, so every result array has length zero.
			if (types == null)
			{
				types = new BidiType[0];
			}
			// -1 asks for the level to be derived. Any other value must be a real level from 0 to
			// MAX_DEPTH.
			if (paragraphEmbeddingLevel < -1 || paragraphEmbeddingLevel > MAX_DEPTH)
			{
				throw new ArgumentException("illegal paragraph embedding level " + paragraphEmbeddingLevel);
			}
			_initialTypes = new BidiType[types.Length];
			for (int i = 0; i < types.Length; i++)
			{
				// a type that was never resolved is treated as other neutral
				_initialTypes[i] = types[i] == BidiType.UNKNOWN ? BidiType.ON : types[i];
			}
			_textLength = _initialTypes.Length;
			_requestedParagraphLevel = paragraphEmbeddingLevel;
			_paragraphEmbeddingLevel = paragraphEmbeddingLevel;
		}

		/// <summary>
		/// Run the paragraph-level part of the algorithm: resolve the explicit, weak, neutral and
		/// implicit levels of every character.
		/// </summary>
		public void runAlgorithm()
		{
			// Resolution works on a copy. _initialTypes keeps the original types because X9, L1
			// and the restoring of removed characters all read them.
			_resultTypes = (BidiType[])_initialTypes.Clone();
			_resultLevels = new int[_textLength];

			// P2, P3
			if (_requestedParagraphLevel == -1)
			{
				// The first L gives 0, and the first R or AL gives 1. Text with no strong
				// character gives 0.
				_paragraphEmbeddingLevel = determineParagraphEmbeddingLevel();
			}
			else
			{
				_paragraphEmbeddingLevel = _requestedParagraphLevel;
			}

			// X1 - X8
			determineExplicitEmbeddingLevels();

			// X9: the explicit codes and boundary neutrals take no further part
			int[] kept = new int[_textLength];
			// kept holds the logical indices that survive X9. Level runs are built over these, so
			// a removed code between two characters of equal level does not split their run.
			int keptLength = 0;
			for (int i = 0; i < _textLength; i++)
			{
				if (!isRemovedByX9(_initialTypes[i]))
				{
					kept[keptLength++] = i;
				}
			}

			// X10: level runs, each resolved on its own
			int start = 0;
			while (start < keptLength)
			{
				int level = _resultLevels[kept[start]];
				int limit = start + 1;
				while (limit < keptLength && _resultLevels[kept[limit]] == level)
				{
					limit++;
				}

				int previousLevel = start == 0 ? _paragraphEmbeddingLevel : _resultLevels[kept[start - 1]];
				int nextLevel = limit == keptLength ? _paragraphEmbeddingLevel : _resultLevels[kept[limit]];
				// sor and eor take the higher of the two adjoining levels. At either end of the
				// text the paragraph level is used. Example: a level-2 run after a level-1 run
				// gives max(1, 2) = 2, so sor is L.
				BidiType sor = typeForLevel(Math.Max(previousLevel, level));
				BidiType eor = typeForLevel(Math.Max(nextLevel, level));

				int[] run = new int[limit - start];
				Array.Copy(kept, start, run, 0, run.Length);
				resolveWeakTypes(run, sor, eor);
				resolveNeutralTypes(run, sor, eor, level);
				resolveImplicitLevels(run, level);

				start = limit;
			}

			// This must come after the runs are resolved. Each removed character copies the final
			// level of the character before it.
			assignLevelsToCharactersRemovedByX9();
			_hasRun = true;
		}

		/// <summary>
		/// The types after the algorithm has run (weak and neutral types resolved).
		/// </summary>
		public BidiType[] getResultTypes()
		{
			ensureRun();
			// Callers get a copy and cannot alter the stored results.
			return (BidiType[])_resultTypes.Clone();
		}

		/// <summary>
		/// The levels of the characters once the text is broken into lines: rule L1 sets
		/// segment and paragraph separators, and whitespace before them or at the end of a line,
		/// back to the paragraph level.
		/// </summary>
		/// <param name="linebreaks">the offset just past the end of each line, ascending; the
		/// last is the length of the text</param>
		public int[] getLevels(int[] linebreaks)
		{
			ensureRun();
			// Work on a copy, so calls with different line breaks all start from the same resolved
			// levels.
			int[] result = (int[])_resultLevels.Clone();

			// L1: separators, and whitespace before them
			for (int i = 0; i < result.Length; i++)
			{
				BidiType t = _initialTypes[i];
				if (t == BidiType.B || t == BidiType.S)
				{
					result[i] = _paragraphEmbeddingLevel;
					// Walk back over whitespace and X9-removed characters. Stop at the first other
					// type.
					for (int j = i - 1; j >= 0; j--)
					{
						if (isWhitespaceForL1(_initialTypes[j]))
						{
							result[j] = _paragraphEmbeddingLevel;
						}
						else
						{
							break;
						}
					}
				}
			}

			// L1: whitespace at the end of each line
			foreach (int limit in normaliseLineBreaks(linebreaks))
			{
				// limit is exclusive, so this resets the whitespace that ends the line.
				for (int j = limit - 1; j >= 0; j--)
				{
					if (isWhitespaceForL1(_initialTypes[j]))
					{
						result[j] = _paragraphEmbeddingLevel;
					}
					else
					{
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The visual order of the characters, line by line (rule L2): element i of the result is
		/// the logical index of the character shown at visual position i. Lines keep their place,
		/// only the characters inside each line are reordered.
		/// </summary>
		/// <param name="linebreaks">the offset just past the end of each line, ascending; the
		/// last is the length of the text</param>
		public int[] getReordering(int[] linebreaks)
		{
			int[] levels = getLevels(linebreaks);
			// Start from the identity order. reorderLine only permutes inside [start, limit).
			int[] result = new int[_textLength];
			for (int i = 0; i < _textLength; i++)
			{
				result[i] = i;
			}
			int start = 0;
			foreach (int limit in normaliseLineBreaks(linebreaks))
			{
				if (limit > start)
				{
					reorderLine(levels, result, start, limit);
				}
				start = limit;
			}
			return result;
		}

		/// <summary>
		/// Rule L4: the character to show for the character at a logical index. A character with
		/// a mirrored form (brackets, less/greater than, ...) is shown mirrored when its resolved
		/// direction is right-to-left, i.e. its resolved level is odd.
		/// </summary>
		/// <param name="types">the result types (from getResultTypes) the caller reorders with; the
		/// decision itself is taken on the resolved level, which these types produced</param>
		/// <param name="index">logical index of the character</param>
		/// <param name="ch">the character</param>
		/// <returns>the character to show</returns>
		public int mirror(BidiType[] types, int index, char ch)
		{
			ensureRun();
			if (index < 0 || index >= _textLength)
			{
				return ch;
			}
			// the resolved level decides; a neutral at an odd level has resolved type R (N1, N2, I1)
			bool rtl = (_resultLevels[index] & 1) == 1;
			if (!rtl)
			{
				return ch;
			}
			char mirrored = BidiMirroring.get(ch);
			// A '\0' from BidiMirroring.get is treated as having no mirrored form.
			if (mirrored == '\0')
			{
				return ch;
			}
			return mirrored;
		}

		// ---------------------------------------------------------------------------------
		// paragraph level

		private int determineParagraphEmbeddingLevel()
		{
			for (int i = 0; i < _textLength; i++)
			{
				BidiType t = _initialTypes[i];
				if (t == BidiType.L)
				{
					return 0;
				}
				if (t == BidiType.R || t == BidiType.AL)
				{
					return 1;
				}
			}
			return 0;
		}

		// ---------------------------------------------------------------------------------
		// explicit levels

		/// <summary>
		/// Rules X1 - X8: a stack of embedding levels and override states driven by
		/// LRE, RLE, LRO, RLO and PDF.
		/// </summary>
		private void determineExplicitEmbeddingLevels()
		{
			// Each push raises the level by at least one and never past MAX_DEPTH, so the stack
			// never reaches MAX_DEPTH + 2 entries.
			int[] levelStack = new int[MAX_DEPTH + 2];
			BidiType[] overrideStack = new BidiType[MAX_DEPTH + 2];
			int stackCounter = 0;
			// These count codes that would exceed MAX_DEPTH. Their PDFs are then absorbed here
			// instead of popping a valid embedding.
			int overflowLRECount = 0;
			int overflowRLECount = 0;

			int embeddingLevel = _paragraphEmbeddingLevel;
			// ON stands for "no override".
			BidiType overrideStatus = BidiType.ON;

			for (int i = 0; i < _textLength; i++)
			{
				BidiType t = _resultTypes[i];
				switch (t)
				{
					case BidiType.RLE:
					case BidiType.LRE:
					case BidiType.RLO:
					case BidiType.LRO:
					{
						bool isRTL = (t == BidiType.RLE || t == BidiType.RLO);
						bool isOverride = (t == BidiType.RLO || t == BidiType.LRO);
						// RLE/RLO go to the next odd level and LRE/LRO to the next even one. From
						// level 0 that gives 1 and 2. From level 1 it gives 3 and 2.
						int newLevel = isRTL ? ((embeddingLevel + 1) | 1) : ((embeddingLevel + 2) & ~1);

						if (newLevel <= MAX_DEPTH)
						{
							levelStack[stackCounter] = embeddingLevel;
							overrideStack[stackCounter] = overrideStatus;
							stackCounter++;
							embeddingLevel = newLevel;
							overrideStatus = isOverride ? (isRTL ? BidiType.R : BidiType.L) : BidiType.ON;
						}
						else if (embeddingLevel == MAX_DEPTH - 1)
						{
							// only a left-to-right code can overflow here: an RLE would still be valid
							overflowLRECount++;
						}
						else
						{
							// At MAX_DEPTH itself both kinds of code overflow and are counted
							// here.
							overflowRLECount++;
						}
						_resultLevels[i] = embeddingLevel;
						break;
					}
					case BidiType.PDF:
					{
						// X7
						if (overflowRLECount > 0)
						{
							overflowRLECount--;
						}
						else if (overflowLRECount > 0 && embeddingLevel != MAX_DEPTH)
						{
							overflowLRECount--;
						}
						else if (stackCounter > 0)
						{
							stackCounter--;
							embeddingLevel = levelStack[stackCounter];
							overrideStatus = overrideStack[stackCounter];
						}
						_resultLevels[i] = embeddingLevel;
						break;
					}
					case BidiType.B:
					{
						// X8: a paragraph separator ends all embeddings
						stackCounter = 0;
						overflowLRECount = 0;
						overflowRLECount = 0;
						embeddingLevel = _paragraphEmbeddingLevel;
						overrideStatus = BidiType.ON;
						_resultLevels[i] = _paragraphEmbeddingLevel;
						break;
					}
					default:
					{
						// X6
						_resultLevels[i] = embeddingLevel;
						// Under an override every kept character takes the override direction. BN
						// keeps its type because X9 removes it anyway.
						if (overrideStatus != BidiType.ON && t != BidiType.BN)
						{
							_resultTypes[i] = overrideStatus;
						}
						break;
					}
				}
			}
		}

		private static bool isRemovedByX9(BidiType t)
		{
			switch (t)
			{
				case BidiType.LRE:
				case BidiType.RLE:
				case BidiType.LRO:
				case BidiType.RLO:
				case BidiType.PDF:
				case BidiType.BN:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// The characters removed by X9 take the level of the character before them (or the
		/// paragraph level at the start) and keep their own type, so that the line rules and
		/// the reordering place them sensibly.
		/// </summary>
		private void assignLevelsToCharactersRemovedByX9()
		{
			for (int i = 0; i < _textLength; i++)
			{
				if (isRemovedByX9(_initialTypes[i]))
				{
					_resultTypes[i] = _initialTypes[i];
					// The loop runs in ascending order, so a chain of removed characters all copy
					// the level before the chain. Example: after a level-2 character, three codes
					// in a row all get 2.
					_resultLevels[i] = i == 0 ? _paragraphEmbeddingLevel : _resultLevels[i - 1];
				}
			}
		}

		private static BidiType typeForLevel(int level)
		{
			// Even levels give L and odd levels give R.
			return (level & 1) == 0 ? BidiType.L : BidiType.R;
		}

		// ---------------------------------------------------------------------------------
		// weak types

		/// <summary>
		/// Rules W1 - W7 over one level run (indices into the text, X9 characters left out).
		/// </summary>
		private void resolveWeakTypes(int[] run, BidiType sor, BidiType eor)
		{
			int n = run.Length;

			// W1: NSM takes the type of the character before it (sor at the start)
			BidiType preceding = sor;
			// preceding only changes on a non-NSM type, so consecutive NSMs all take the same
			// type.
			for (int k = 0; k < n; k++)
			{
				BidiType t = _resultTypes[run[k]];
				if (t == BidiType.NSM)
				{
					_resultTypes[run[k]] = preceding;
				}
				else
				{
					preceding = t;
				}
			}

			// W2: EN after AL (looking back to the first strong type) becomes AN
			BidiType lastStrong = sor;
			// This must run before W3, while AL is still distinguishable from R.
			for (int k = 0; k < n; k++)
			{
				BidiType t = _resultTypes[run[k]];
				if (t == BidiType.L || t == BidiType.R || t == BidiType.AL)
				{
					lastStrong = t;
				}
				else if (t == BidiType.EN && lastStrong == BidiType.AL)
				{
					_resultTypes[run[k]] = BidiType.AN;
				}
			}

			// W3: AL becomes R
			for (int k = 0; k < n; k++)
			{
				if (_resultTypes[run[k]] == BidiType.AL)
				{
					_resultTypes[run[k]] = BidiType.R;
				}
			}

			// W4: a single separator between two numbers of the same kind
			for (int k = 1; k < n - 1; k++)
			{
				BidiType t = _resultTypes[run[k]];
				if (t != BidiType.ES && t != BidiType.CS)
				{
					continue;
				}
				BidiType before = _resultTypes[run[k - 1]];
				BidiType after = _resultTypes[run[k + 1]];
				if (before == BidiType.EN && after == BidiType.EN)
				{
					_resultTypes[run[k]] = BidiType.EN;
				}
				else if (t == BidiType.CS && before == BidiType.AN && after == BidiType.AN)
				{
					_resultTypes[run[k]] = BidiType.AN;
				}
			}

			// W5: a sequence of terminators next to a European number becomes EN
			for (int k = 0; k < n; k++)
			{
				if (_resultTypes[run[k]] != BidiType.ET)
				{
					continue;
				}
				// end is exclusive. Setting k = end - 1 makes the outer loop resume after the
				// whole sequence. Example: ET ET EN becomes EN EN EN.
				int end = k;
				while (end < n && _resultTypes[run[end]] == BidiType.ET)
				{
					end++;
				}
				bool nextToEN = (k > 0 && _resultTypes[run[k - 1]] == BidiType.EN)
					|| (end < n && _resultTypes[run[end]] == BidiType.EN);
				if (nextToEN)
				{
					for (int m = k; m < end; m++)
					{
						_resultTypes[run[m]] = BidiType.EN;
					}
				}
				k = end - 1;
			}

			// W6: remaining separators and terminators become ON
			for (int k = 0; k < n; k++)
			{
				BidiType t = _resultTypes[run[k]];
				if (t == BidiType.ES || t == BidiType.ET || t == BidiType.CS)
				{
					_resultTypes[run[k]] = BidiType.ON;
				}
			}

			// W7: EN after L (looking back to the first strong type) becomes L
			lastStrong = sor;
			// AL became R in W3, so only L and R can be strong here.
			for (int k = 0; k < n; k++)
			{
				BidiType t = _resultTypes[run[k]];
				if (t == BidiType.L || t == BidiType.R)
				{
					lastStrong = t;
				}
				else if (t == BidiType.EN && lastStrong == BidiType.L)
				{
					_resultTypes[run[k]] = BidiType.L;
				}
			}
		}

		// ---------------------------------------------------------------------------------
		// neutral types

		private static bool isNeutral(BidiType t)
		{
			return t == BidiType.ON || t == BidiType.WS || t == BidiType.S || t == BidiType.B;
		}

		/// <summary>
		/// the direction a resolved type gives its neutral neighbours: numbers count as R (N1)
		/// </summary>
		private static BidiType strongDirection(BidiType t)
		{
			switch (t)
			{
				case BidiType.L:
					return BidiType.L;
				case BidiType.R:
				case BidiType.AN:
				case BidiType.EN:
					return BidiType.R;
				default:
					return BidiType.ON;
			}
		}

		/// <summary>
		/// Rules N1 - N2: a sequence of neutrals takes the direction of the text on both sides
		/// when that is the same, otherwise the embedding direction.
		/// </summary>
		private void resolveNeutralTypes(int[] run, BidiType sor, BidiType eor, int level)
		{
			int n = run.Length;
			BidiType embeddingDirection = typeForLevel(level);
			for (int k = 0; k < n; k++)
			{
				if (!isNeutral(_resultTypes[run[k]]))
				{
					continue;
				}
				int end = k;
				while (end < n && isNeutral(_resultTypes[run[end]]))
				{
					end++;
				}
				// Numbers count as R. At the run edges sor and eor stand in for the neighbours.
				BidiType leading = k == 0 ? sor : strongDirection(_resultTypes[run[k - 1]]);
				BidiType trailing = end == n ? eor : strongDirection(_resultTypes[run[end]]);
				// Example: R ON EN gives R on both sides, so ON becomes R. L ON R disagrees, so
				// the run's embedding direction is used.
				BidiType resolved = (leading == trailing && leading != BidiType.ON) ? leading : embeddingDirection;
				for (int m = k; m < end; m++)
				{
					_resultTypes[run[m]] = resolved;
				}
				k = end - 1;
			}
		}

		// ---------------------------------------------------------------------------------
		// implicit levels

		/// <summary>
		/// Rules I1 - I2.
		/// </summary>
		private void resolveImplicitLevels(int[] run, int level)
		{
			// At an even level R goes up one and numbers go up two. At an odd level L and numbers
			// go up one. Example: EN at level 0 ends at 2.
			bool even = (level & 1) == 0;
			foreach (int i in run)
			{
				BidiType t = _resultTypes[i];
				if (even)
				{
					if (t == BidiType.R)
					{
						_resultLevels[i] = level + 1;
					}
					else if (t == BidiType.AN || t == BidiType.EN)
					{
						_resultLevels[i] = level + 2;
					}
					else
					{
						_resultLevels[i] = level;
					}
				}
				else
				{
					if (t == BidiType.L || t == BidiType.EN || t == BidiType.AN)
					{
						_resultLevels[i] = level + 1;
					}
					else
					{
						_resultLevels[i] = level;
					}
				}
			}
		}

		// ---------------------------------------------------------------------------------
		// lines

		private static bool isWhitespaceForL1(BidiType t)
		{
			// Characters removed by X9 count as whitespace for L1.
			return t == BidiType.WS || isRemovedByX9(t);
		}

		/// <summary>
		/// the line ends, clipped to the text, ascending, ending with the text length
		/// </summary>
		private int[] normaliseLineBreaks(int[] linebreaks)
		{
			// Values are clipped to [0, length], and any value not above the previous one is
			// dropped. The text length is always last. Example: length 10 with breaks {4, 4, 2,
			// 15} gives {4, 10}. A null array gives {length}, and empty text gives an empty array.
			System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();
			int last = 0;
			if (linebreaks != null)
			{
				foreach (int lb in linebreaks)
				{
					int limit = Math.Min(Math.Max(lb, 0), _textLength);
					if (limit > last)
					{
						result.Add(limit);
						last = limit;
					}
				}
			}
			if (last < _textLength)
			{
				result.Add(_textLength);
			}
			return result.ToArray();
		}

		/// <summary>
		/// Rule L2 for the line [start, limit): from the highest level down to the lowest odd
		/// level, reverse every sequence of characters at that level or higher.
		/// </summary>
		private static void reorderLine(int[] levels, int[] order, int start, int limit)
		{
			int highest = 0;
			// This starts above any level, which can reach MAX_DEPTH + 1. With no odd level the
			// pass loop below does not run.
			int lowestOdd = MAX_DEPTH + 2;
			for (int i = start; i < limit; i++)
			{
				int level = levels[i];
				if (level > highest)
				{
					highest = level;
				}
				if ((level & 1) == 1 && level < lowestOdd)
				{
					lowestOdd = level;
				}
			}

			// levels in visual order follow the characters as they are moved
			int[] visualLevels = new int[limit - start];
			Array.Copy(levels, start, visualLevels, 0, visualLevels.Length);

			for (int level = highest; level >= lowestOdd; level--)
			{
				int i = 0;
				while (i < visualLevels.Length)
				{
					if (visualLevels[i] < level)
					{
						i++;
						continue;
					}
					int end = i;
					while (end < visualLevels.Length && visualLevels[end] >= level)
					{
						end++;
					}
					// reverse [i, end)
					for (int a = i, b = end - 1; a < b; a++, b--)
					{
						int tmp = order[start + a];
						order[start + a] = order[start + b];
						order[start + b] = tmp;
						int tl = visualLevels[a];
						visualLevels[a] = visualLevels[b];
						visualLevels[b] = tl;
					}
					i = end;
				}
			}
		}

		private void ensureRun()
		{
			if (!_hasRun)
			{
				runAlgorithm();
			}
		}
	}
}
