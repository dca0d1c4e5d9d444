/*
 * Converts a logical-order string into display order for left-to-right rendering. Each char is
 * mapped through ArabicTable.ArabicMapper and given a contextual form by adding an offset, which
 * IsMiddleLetter, IsFinishingLetter or IsLeadingLetter choose. The whole string is then reversed,
 * while runs classed as non-Arabic keep their own order. Fix makes three passes over scratch
 * arrays that PreFix sizes, so PreFix must run first and each instance can serve only one call at
 * a time. The neighbour scans read classifications that were written earlier in the same backward
 * pass.
 */
using Elravan.Locale;
using Rambo;
using Rambo.Locales;
using System;
using System.Collections.Generic;

namespace StoreArabicSupport
{
    /// <summary>
    /// All scratch buffers and run lists are instance state; only _specials is static, so separate
    /// instances never share buffers.
    /// </summary>
    public class ArabicFixer : IRtlTextFixer
    {
        /// <summary>
        /// Arrays start at this size. When a string outgrows them they are reallocated to the
        /// string's length plus this much, so a 300-char string gets 556 slots.
        /// </summary>
        private const int DefaultLength = 256;
        /// <summary>
        /// Written into _lettersFinal at the second char of a merged laa pair.
        /// AddToArabicListByIndex drops it, so the output is one char shorter per merge.
        /// </summary>
        private const char IgnoreChar = (char)65535;
		/// <summary>
		/// These five dashes share a rule with ':', '=', '!' and '.': they travel with Arabic text
		/// unless both of their neighbours are non-Arabic.
		/// </summary>
		private const char Hyphen = (char)0x2010;
		private const char NonBreakingHyphen = (char)0x2011;
		private const char FigureDash = (char)0x2012;
		private const char EnDash = (char)0x2013;
        private const char EmDash = (char)0x2014;

        /// <summary>
        /// Length of the current input. Scans use this rather than the array lengths, because the
        /// arrays are larger and still hold leftovers from earlier calls.
        /// </summary>
        private int _stringLength;
        private int _arrayLength = DefaultLength;

        /// <summary>
        /// Per-position result of the backward classification pass. IsNextLetterArabic reads it for
        /// positions to the right, which that pass has already decided.
        /// </summary>
        private bool[] _isArabic = new bool[DefaultLength];
        private char[] _lettersOrigin = new char[DefaultLength];
        private char[] _lettersFinal = new char[DefaultLength];
        /// <summary>
        /// IsNextLetterArabic and IsPreviousLetterArabic step over positions flagged here as they
        /// do over whitespace, but without the extra distance.
        /// </summary>
        private bool[] _specialSymbol = new bool[DefaultLength];

        private static char[] _specials = new char[3]
        {
            'n',
            't',
            's'
        };

        /// <summary>
        /// _arabicList receives chars in reversed display order. _nonArabicList buffers a run that
        /// must keep its reading order; FlushNonArabic appends that run back-to-front.
        /// </summary>
        private readonly List<char> _arabicList = new List<char>();
        private readonly List<char> _nonArabicList = new List<char>();

        /// <summary>
        /// Maps each bracket to its mirror, so a bracket that joins an Arabic run still faces the
        /// right way once the string is reversed.
        /// </summary>
        private Dictionary<char, char> _pairedSymbols = new Dictionary<char, char>(new CharComparer())
        {
            {'(', ')'},
            {')', '('},
            {'>', '<'},
            {'<', '>'},
            {']', '['},
            {'[', ']'}
        };

        /// <summary>
        /// Must run before each Fix. It grows the buffers only when the input is longer than the
        /// current capacity, never shrinks them, and empties both run lists left over from the last
        /// call.
        /// </summary>
        private void PreFix(string originString)
        {
            _stringLength = originString.Length;
            if (_arrayLength < _stringLength)
            {
                _arrayLength = _stringLength + DefaultLength;

                _isArabic = new bool[_arrayLength];

                _lettersOrigin = new char[_arrayLength];
                _lettersFinal = new char[_arrayLength];
                _specialSymbol = new bool[_arrayLength];
            }

            _arabicList.Clear();
            _nonArabicList.Clear();
        }

        public string Fix(string originString)
        {
            PreFix(originString);

            // Pass one maps every char through ArabicMapper into _lettersOrigin, seeds
            // _lettersFinal with the same value and sets the _specialSymbol flag.
            int i = _stringLength;
            while (--i >= 0)
            {
                _lettersOrigin[i] = (char)ArabicTable.ArabicMapper.Convert(originString[i]);
                _lettersFinal[i] = _lettersOrigin[i];

                _specialSymbol[i] =
                    i > 0 && _lettersOrigin[i - 1] == '\\' && Array.IndexOf(_specials, _lettersOrigin[i]) > 0;
            }

            // Pass two runs left to right and picks contextual forms. itrRmv counts merged laa
            // pairs, each of which removes one char from the output.
            int itrRmv = 0;
            for (int i2 = -1; ++i2 < _stringLength;)
            {
                //skip avoid processing for converted arabic
                if (originString[i2].IsConvertedArabic())
                {
                    continue;
                }

                bool removedLaa = false;
                // When the laa value is followed by one of four listed values, the pair is written
                // as one combined value at i2 and the follower's slot becomes IgnoreChar. The last
                // char of a string is never merged, because i2 must stay below _stringLength - 1.
                if (_lettersOrigin[i2] == (char)65245 && i2 < _stringLength - 1) //laa
                {
                    if (_lettersOrigin[i2 + 1] == (char)65159)
                    {
                        _lettersOrigin[i2] = (char)65271;
                        _lettersFinal[i2 + 1] = IgnoreChar;
                        removedLaa = true;
                    }
                    else if (_lettersOrigin[i2 + 1] == (char)65165)
                    {
                        _lettersOrigin[i2] = (char)65273;
                        _lettersFinal[i2 + 1] = IgnoreChar;
                        removedLaa = true;
                    }
                    else if (_lettersOrigin[i2 + 1] == (char)65155)
                    {
                        _lettersOrigin[i2] = (char)65269;
                        _lettersFinal[i2 + 1] = IgnoreChar;
                        removedLaa = true;
                    }
                    else if (_lettersOrigin[i2 + 1] == (char)65153)
                    {
                        _lettersOrigin[i2] = (char)65267;
                        _lettersFinal[i2 + 1] = IgnoreChar;
                        removedLaa = true;
                    }
                }

                // Forms apply only to values that IsConvertedArabic accepts. A value that passes
                // none of the three tests below keeps its mapped value.
                if (_lettersOrigin[i2].IsConvertedArabic())
                {
                    // Middle is tested first because any middle letter also meets
                    // IsFinishingLetter's conditions. The offsets from the mapped value are +3 for
                    // middle, +1 for final and +2 for initial.
                    if (IsMiddleLetter(_lettersOrigin, i2)) // middle form
                    {
                        _lettersFinal[i2] = (char)(_lettersOrigin[i2] + 3);
                    }
                    else if (IsFinishingLetter(_lettersOrigin, i2)) // final form
                    {
                        _lettersFinal[i2] = (char)(_lettersOrigin[i2] + 1);
                    }
                    else if (IsLeadingLetter(_lettersOrigin, i2)) // starting form
                    {
                        _lettersFinal[i2] = (char)(_lettersOrigin[i2] + 2);
                    }
                }

                // Skips the follower of a merged pair so it is never shaped on its own.
                if (removedLaa)
                {
                    itrRmv++;
                    i2++;
                }
            }

            // Pass three runs right to left and appends chars to _arabicList, which reverses the
            // string. Chars classed as non-Arabic wait in _nonArabicList until an Arabic char or
            // the end of the pass flushes them back into reading order. With unconverted Arabic
            // letters L1 L2, then a space and '12', the list ends as '1','2',' ',L2,L1.
            int i3 = _stringLength;
            while (--i3 >= 0)
            {
                // Chars already converted in the input keep reading order. So does whitespace with
                // non-Arabic on both sides or with converted chars on both sides.
                if (originString[i3].IsConvertedArabic() ||
                    (_lettersFinal[i3].IsWhitespace() && (HasNonArabicBorder(i3, _lettersFinal) || HasConvertedEnvironment(i3, originString))))
                {
                    AddToNonArabicListByIndex(i3);
                    continue;
                }

                //control symbols
                if (!_lettersFinal[i3].IsArabic()
                    && (char.IsNumber(_lettersFinal[i3]) || char.IsLower(_lettersFinal[i3]) ||
                        char.IsUpper(_lettersFinal[i3]) || char.IsSymbol(_lettersFinal[i3]) ||
                        char.IsPunctuation(_lettersFinal[i3])))
                {
                    // Non-Arabic digits, cased letters, symbols and punctuation arrive here, and
                    // each branch chooses which list takes them.
                    switch (_lettersFinal[i3])
                    {
                        case Hyphen:
                        case NonBreakingHyphen:
                        case FigureDash:
                        case EnDash:
                        case EmDash:
                        case ':':
                        case '=':
                        case '!':
                        case '.':
                            {
                                // With non-Arabic on both sides the mark stays in the non-Arabic
                                // run. Any Arabic side moves it into the reversed run, and so does
                                // a string end, which the scans count as Arabic.
                                if (HasNonArabicBorder(i3, _lettersFinal))
                                {
                                    AddToNonArabicListByIndex(i3);
                                }
                                else
                                {
                                    AddToArabicListByIndex(i3);
                                }
                                break;
                            }

                        default:

                            char pairedChar;
                            // A bracket bound for the Arabic run is stored as its mirror, so '('
                            // before an Arabic word becomes ')' and reads correctly once reversed.
                            if (_pairedSymbols.TryGetValue(_lettersFinal[i3], out pairedChar))
                            {
                                if (HasNonArabicBorder(i3, _lettersFinal))
                                {
                                    AddToNonArabicListByIndex(i3);
                                }
                                else
                                {
                                    AddToArabicList(i3, pairedChar);
                                }
                            }
                            else if (char.IsSymbol(_lettersFinal[i3]))
                            {
                                // Other symbols follow the nearer side. A tie counts as Arabic,
                                // because equalsVal is passed as false.
                                if (IsNearestCharNotArabic(i3, _lettersFinal, false))
                                {
                                    AddToNonArabicListByIndex(i3);
                                }
                                else
                                {
                                    AddToArabicListByIndex(i3);
                                }
                            }
                            else
                            {
                                // Digits, cased letters and punctuation not handled above keep
                                // reading order.
                                AddToNonArabicListByIndex(i3);
                            }

                            break;
                    }

                    continue;
                }

                // Surrogate halves go to the non-Arabic run, so the reversal in FlushNonArabic
                // puts a high half back before its low half.
                if ((_lettersFinal[i3] >= 55296) && (_lettersFinal[i3] <= 56319) /*high surrogate*/ ||
                    (_lettersFinal[i3] >= 56320) && (_lettersFinal[i3] <= 57343) /*low surrogate*/)
                {
                    AddToNonArabicListByIndex(i3);
                }
                else
                {
                    // Everything else joins the reversed run, such as whitespace with Arabic on at
                    // least one side.
                    AddToArabicListByIndex(i3);
                }
            }

            // Flushes the run that opens the string, which the backward pass reaches last.
            FlushNonArabic();

            // Copies the display-order list back into _lettersFinal. This relies on the list
            // holding _stringLength - itrRmv chars, so 6 input chars with one merge give 5.
            int ignoreChars = _stringLength - itrRmv;
            int i4 = ignoreChars;
            while (--i4 >= 0)
            {
                _lettersFinal[i4] = _arabicList[i4];
            }

            return new string(_lettersFinal, 0, ignoreChars);
        }

        /// <summary>
        /// Appends the buffered run in reverse. The run was collected right to left, so this
        /// restores its left-to-right order inside the reversed output.
        /// </summary>
        private void FlushNonArabic()
        {
            if (_nonArabicList.Count > 0)
            {
                int i = _nonArabicList.Count;
                while (--i >= 0)
                {
                    _arabicList.Add(_nonArabicList[i]);
                }

                _nonArabicList.Clear();
            }
        }

        /// <summary>
        /// Flushes first, so a finished non-Arabic run lands before this char in display order.
        /// IgnoreChar slots are classified here but not emitted.
        /// </summary>
        private void AddToArabicListByIndex(int i)
        {
            _isArabic[i] = true;
            FlushNonArabic();
            if (_lettersFinal[i] != IgnoreChar)
            {
                _arabicList.Add(_lettersFinal[i]);
            }
        }

        /// <summary>
        /// Buffers the char without flushing, which extends the current run.
        /// </summary>
        private void AddToNonArabicListByIndex(int i)
        {
            _isArabic[i] = false;
            _nonArabicList.Add(_lettersFinal[i]);
        }

        /// <summary>
        /// Works like AddToArabicListByIndex, but emits c, the mirrored bracket, in place of the
        /// stored char.
        /// </summary>
        private void AddToArabicList(int i, char c)
        {
            _isArabic[i] = true;
            FlushNonArabic();
            _arabicList.Add(c);
        }

        private void AddToNonArabicList(int i, char c)
        {
            _isArabic[i] = false;
            _nonArabicList.Add(c);
        }

        /// <summary>
        /// True only for an inner position whose two neighbours in the original string both pass
        /// IsConvertedArabic. The first and last positions return false.
        /// </summary>
        private bool HasConvertedEnvironment(int idx, string str)
        {
            if (idx < 1)
            {
                return false;
            }

            if (idx == str.Length - 1)
            {
                return false;
            }

            return str[idx - 1].IsConvertedArabic() && str[idx + 1].IsConvertedArabic();
        }

        /// <summary>
        /// Requires both sides to be non-Arabic. Because the scans treat the string ends as Arabic,
        /// a char with only whitespace toward an end never qualifies.
        /// </summary>
        private bool HasNonArabicBorder(int idx, char[] arr)
        {
            int distance;
            return !IsNextLetterArabic(idx, arr, out distance) && !IsPreviousLetterArabic(idx, arr, out distance);
        }

        private bool HasArabicBorder(int idx, char[] arr)
        {
            int distance;
            return IsNextLetterArabic(idx, arr, out distance) && IsPreviousLetterArabic(idx, arr, out distance);
        }

        /// <summary>
        /// Scans right past whitespace, which adds 11 to distance each, and past flagged special
        /// symbols, which add 1. It returns the classification already stored in _isArabic for the
        /// first other char. Reaching the end returns true with distance 15.
        /// </summary>
        private bool IsNextLetterArabic(int idx, char[] arr, out int distance)
        {
            distance = 0;
            while (++idx < _stringLength)
            {
                distance++;
                if (arr[idx].IsWhitespace())
                {
                    distance += 10;
                    continue;
                }

                if (_specialSymbol[idx])
                {
                    continue;
                }

                return _isArabic[idx];
            }

            distance = 15;
            return true;
        }

        /// <summary>
        /// Scans left and also skips punctuation and symbols. It tests the char itself with
        /// IsArabic, because positions to the left are not yet classified in the backward pass. The
        /// string start counts as Arabic, with distance 15.
        /// </summary>
        private bool IsPreviousLetterArabic(int idx, char[] arr, out int distance)
        {
            distance = 0;
            while (--idx >= 0)
            {
                distance++;
                if (arr[idx].IsWhitespace())
                {
                    distance += 10;
                    continue;
                }

                if (_specialSymbol[idx])
                {
                    continue;
                }

                if (char.IsPunctuation(arr[idx]) || char.IsSymbol(arr[idx]))
                {
                    continue;
                }

                return arr[idx].IsArabic();
            }

            distance = 15;
            return true;
        }

        /// <summary>
        /// Returns false when both sides are Arabic, true when neither is, equalsVal on equal
        /// distances, and otherwise true when the non-Arabic side is closer. Example: an Arabic
        /// letter just left (distance 1) and a Latin letter one space to the right (distance 12)
        /// give false, so the symbol joins the Arabic run.
        /// </summary>
        private bool IsNearestCharNotArabic(int idx, char[] arr, bool equalsVal)
        {
            int distanceLeft;
            int distanceRight;
            bool left = IsPreviousLetterArabic(idx, arr, out distanceLeft);
            bool right = IsNextLetterArabic(idx, arr, out distanceRight);
            if (left && right)
            {
                return false;
            }

            if (!left && !right)
            {
                return true;
            }

            if (distanceLeft == distanceRight)
            {
                return equalsVal;
            }

            return left ? distanceLeft > distanceRight : distanceLeft < distanceRight;
        }

        /// <summary>
        /// Initial form needs all three conditions. The previous char must break the join. This
        /// letter must be neither whitespace nor a value listed in thisLetterisInitial. The next
        /// char must pass IsArabic without being whitespace, punctuation, a digit, a symbol, a
        /// cased letter or 65152.
        /// </summary>
        internal bool IsLeadingLetter(char[] letters, int index)
        {
            //if the previous letter is not arabic (starts the word or not connected)
            //or the previous letter is something not arabic and not whitespace (they have no forms so it's connectionless)
            //or this letter is arabic and it has only initial form

            bool prevCharFormsWord =
                index == 0 ||
                letters[index - 1].IsWhitespace() ||
                letters[index - 1].IsArabic() == false ||
                char.IsPunctuation(letters[index - 1]) ||
                letters[index - 1] == (char)65165 ||
                letters[index - 1] == (char)65193 ||
                letters[index - 1] == (char)65195 ||
                letters[index - 1] == (char)65197 ||
                letters[index - 1] == (char)65199 ||
                letters[index - 1] == (char)64394 ||
                letters[index - 1] == (char)65261 ||
                letters[index - 1] == (char)65153 ||
                letters[index - 1] == (char)65155 ||
                letters[index - 1] == (char)65152 || letters[index - 1] == (char)65159 ||
                letters[index - 1] == (char)65157;

            bool thisLetterisInitial =
                !letters[index].IsWhitespace() &&
                letters[index] != (char)65193 &&
                letters[index] != (char)65195 &&
                letters[index] != (char)65197 &&
                letters[index] != (char)65199 &&
                letters[index] != (char)64394 &&
                letters[index] != (char)65165 &&
                letters[index] != (char)65155 &&
                letters[index] != (char)65159 &&
                letters[index] != (char)65153 &&
                letters[index] != (char)65157 &&
                letters[index] != (char)65261 &&
                letters[index] != (char)65152;

            bool nextLetterMayBeConnected = index < _stringLength - 1 && !letters[index + 1].IsWhitespace() &&
                                            !char.IsPunctuation(letters[index + 1]) &&
                                            letters[index + 1].IsArabic() &&
                                            !char.IsNumber(letters[index + 1]) &&
                                           char.IsSymbol(letters[index + 1]) == false &&
                                            char.IsLower(letters[index + 1]) == false &&
                                            char.IsUpper(letters[index + 1]) == false &&
                                            letters[index + 1] != (char)65152;

            return prevCharFormsWord && thisLetterisInitial && nextLetterMayBeConnected;
        }

        /// <summary>
        /// Final form needs a previous char that passes IsArabic and is neither whitespace nor a
        /// listed value, and a current char that is neither whitespace nor 65152. The next char is
        /// not consulted.
        /// </summary>
        internal bool IsFinishingLetter(char[] letters, int index)
        {
            bool prevCharFormsWord = index != 0 &&
                                     !letters[index - 1].IsWhitespace() && letters[index - 1] != (char)65193
                                     && letters[index - 1] != (char)65195 && letters[index - 1] != (char)65197
                                     && letters[index - 1] != (char)65199 && letters[index - 1] != (char)64394
                                     && letters[index - 1] != (char)65261 && letters[index - 1] != (char)65165 &&
                                     letters[index - 1] != (char)65153 && letters[index - 1] != (char)65155 &&
                                     letters[index - 1] != (char)65159 && letters[index - 1] != (char)65157 &&
                                     letters[index - 1] != (char)65152 &&
                                     letters[index - 1].IsArabic();

            //Compared with arabic font at	http://www.unicode.org/charts/PDF/U0600.png
            bool thisCharFormsWord = !letters[index].IsWhitespace() &&
                                     letters[index] != (char)65152;

            return prevCharFormsWord && thisCharFormsWord;
        }

        /// <summary>
        /// Middle form needs the current and previous chars to be outside the listed values, with
        /// the previous one Arabic and not punctuation. The next one must be Arabic, not a digit,
        /// not punctuation and not 65152. Index 0 and the last index never qualify.
        /// </summary>
        internal bool IsMiddleLetter(char[] letters, int index)
        {
            bool curCharFormsWord = index != 0 && letters[index] != (char)65165 && letters[index] != (char)65193
                                    && letters[index] != (char)65195 && letters[index] != (char)65197
                                    && letters[index] != (char)65199 && letters[index] != (char)64394
                                    && letters[index] != (char)65261 && letters[index] != (char)65153 &&
                                    letters[index] != (char)65155 && letters[index] != (char)65159 &&
                                    letters[index] != (char)65157
                                    && letters[index] != (char)65152;

            //Compared with arabic font at	http://www.unicode.org/charts/PDF/U0600.png

            bool prevCharFormsWord = index != 0 && letters[index - 1] != (char)65165 &&
                                     letters[index - 1] != (char)65193
                                     && letters[index - 1] != (char)65195 && letters[index - 1] != (char)65197
                                     && letters[index - 1] != (char)65199 && letters[index - 1] != (char)64394
                                     && letters[index - 1] != (char)65261 && letters[index - 1] != (char)65153 &&
                                     letters[index - 1] != (char)65155 && letters[index - 1] != (char)65159 &&
                                     letters[index - 1] != (char)65157
                                     && letters[index - 1] != (char)65152
                                     && !char.IsPunctuation(letters[index - 1]) &&
                                     letters[index - 1].IsArabic();

            bool nextCharFormsWord = index < _stringLength - 1
                                     && letters[index + 1] != (char)65152 &&
                                     letters[index + 1].IsArabic() &&
                                     !char.IsNumber(letters[index + 1])
                                     && !char.IsPunctuation(letters[index + 1]);

            return nextCharFormsWord && prevCharFormsWord && curCharFormsWord;
        }
    }
}

/// <summary>
/// Equality comparer for char keys that hashes by the char's code value; _pairedSymbols uses it for
/// lookups.
/// </summary>
public class CharComparer : IEqualityComparer<char>
{
    public bool Equals(char x, char y)
    {
        return x == y;
    }

    public int GetHashCode(char obj)
    {
        return (int)obj;
    }
}
