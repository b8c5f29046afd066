/*
 * Turns a number into a spoken sequence of wav files, one file per word. The Instructions getter
 * builds a fresh list on each call, asking in speaking order for thousands, hundreds, tens, units
 * and then decimals. Each step reads single digits through GetCharacterAtValuePosition, which
 * works on the absolute value rounded to the decimal count that GetNumberOfDecimals derives from
 * the format. Execute plays that list in order and plays nothing for NaN or infinity.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Marathon.Shared.Services.FormatServices;

namespace Marathon.Mobile.Services.AnnouncementServices.Instructions
{
    /// <summary>
    /// Returns a file intruction for wav file that matches the number
    /// </summary>
    public class NumericInstruction : IPlayInstruction
    {
        private readonly double _number;
        /// <summary>
        /// Composite format passed to FormatHelper; it only decides how many decimal digits are
        /// spoken.
        /// </summary>
        private readonly string _format;

        public NumericInstruction(double number)
            : this(number, "{0:#}")
        {
        }

        public NumericInstruction(double number, string format)
        {
            _number = number;
            _format = format;
        }

        public void Execute()
        {
            if(double.IsNaN(_number) || double.IsInfinity(_number))
                return;

            foreach (var instruction in Instructions)
            {
                instruction.Execute();
            }
        }

        private short GetCharacterAtValuePosition(short valuePosition)
        {
            // Positions count from the decimal point: 1 is units, 2 tens, 3 hundreds, 4 thousands,
            // and -1, -2 are the first and second decimals; 0 names no digit and reads as 0.
            if (valuePosition == 0)
                return 0;

            // Digits are read from the absolute value, rounded to the decimals spoken, so the sign
            // is never spoken.
            var posDouble = Math.Round(_number > 0 ? _number : _number * -1, GetNumberOfDecimals(), MidpointRounding.AwayFromZero);

            var initialString =
                Convert.ToString(posDouble, CultureInfo.InvariantCulture);

            int periodIndex = initialString.Length;
            if (initialString.Contains("."))
                periodIndex = initialString.IndexOf(".");

            // Example: 123.45 gives "123.45" with the point at index 3, so position 1 reads index
            // 2 ('3') and position -1 reads index 4 ('4'). Positions past either end read as 0, so
            // 7 at position 2 gives 0.
            var calculated = periodIndex - valuePosition;
            if (calculated >= initialString.Length || calculated < 0)
                return 0;

            return short.Parse(initialString[calculated].ToString());
        }

        public override string ToString()
        {
            return _number.ToString();
        }

        public IEnumerable<IPlayInstruction> Instructions
        {
            get
            {
                var instructions = new List<IPlayInstruction>();

                // The order of these calls is the order spoken; 1234 yields 1, Thousand, 2,
                // Hundred, 30, 4.
                instructions.AddRange(AddTousands());
                instructions.AddRange(AddHundreds());
                instructions.AddRange(AddNinetyToTwenty());
                instructions.AddRange(AddBelowTwenty());
                instructions.AddRange(AddDecimals());
                
                return instructions;
            }
        }

        private IEnumerable<IPlayInstruction> AddDecimals()
        {
            var instructions = new List<IPlayInstruction>();
            var numberOfDecimals = GetNumberOfDecimals();

            if (numberOfDecimals != 0)
            {
                // Each decimal digit is spoken on its own after Point.wav, so .25 is two then
                // five, not twenty-five.
                instructions.Add(new PlayFileInstruction("Point.wav"));

                for (int i = 1; i <= numberOfDecimals; i++)
                {
                    short period = (short)(i * -1);
                    instructions.Add(new PlayFileInstruction(string.Format("{0}.wav", GetCharacterAtValuePosition(period))));
                }   
            }

            return instructions;
        }
        
        private int GetNumberOfDecimals()
        {
            var format = _format;
            // Values within 0.001 of a whole number are formatted with {0:0} instead of the given
            // format, so 5.0004 is treated as having no decimals; the int cast truncates toward
            // zero, so negatives behave the same.
            if (Math.Abs(_number - (int) (_number)) < 0.001f)
                format = "{0:0}";

            var result = FormatHelper.GetFormatedValue(format, string.Empty, _number, true, CultureInfo.InvariantCulture);

            if(!result.Contains("."))
                return 0;

            // Example: if the formatted text is "12.50", the point is at index 2 and 5 - 2 - 1 = 2
            // decimals are spoken.
            var decimalIndex = result.IndexOf(".");
            return result.Length - decimalIndex - 1;
        }

        private IEnumerable<IPlayInstruction> AddBelowTwenty()
        {
            var instructions = new List<IPlayInstruction>();
            var characterAtTwoPosition = GetCharacterAtValuePosition(2);
            var characterAtOnePosition = GetCharacterAtValuePosition(1);

            // A tens digit of 1 selects a single teen file such as 15.wav. Otherwise the units
            // digit is spoken only when non-zero, so 20 adds nothing here, except below 1 where
            // 0.wav is spoken, so 0.5 starts with zero.
            if(characterAtTwoPosition == 1)
                instructions.Add(new PlayFileInstruction(string.Format("{0}{1}.wav", characterAtTwoPosition, characterAtOnePosition)));
            else if (characterAtOnePosition != 0 || Math.Abs(_number) < 1)
                instructions.Add(new PlayFileInstruction(string.Format("{0}.wav", characterAtOnePosition)));

            return instructions;
        }

        private IEnumerable<IPlayInstruction> AddNinetyToTwenty()
        {
            var instructions = new List<IPlayInstruction>();
            var characterAtTwoPosition = GetCharacterAtValuePosition(2);

            // Tens digits 2 to 9 become one file such as 30.wav; a tens digit of 1 is left to
            // AddBelowTwenty.
            if(characterAtTwoPosition > 1)
                instructions.Add(new PlayFileInstruction(string.Format("{0}0.wav", characterAtTwoPosition)));

            return instructions;
        }
        private IEnumerable<IPlayInstruction> AddHundreds()
        {
            var instructions = new List<IPlayInstruction>();
            var characterAtThreePosition = GetCharacterAtValuePosition(3);

            // A hundreds digit of 0 adds nothing, so 1034 goes from Thousand straight to 30.
            if (characterAtThreePosition != 0)
            {
                instructions.Add(new PlayFileInstruction(string.Format("{0}.wav", characterAtThreePosition)));
                instructions.Add(new PlayFileInstruction("Hundred.wav"));
            }

            return instructions;
        }

        private IEnumerable<IPlayInstruction> AddTousands()
        {
            var instructions = new List<IPlayInstruction>();
            // Only the single digit at position 4 is read, so the thousands word is preceded by
            // one digit file.
            var characterAtFourPosition = GetCharacterAtValuePosition(4);

            if (characterAtFourPosition != 0)
            {
                instructions.Add(new PlayFileInstruction(string.Format("{0}.wav", characterAtFourPosition)));
                instructions.Add(new PlayFileInstruction("Thousand.wav"));
            }

            return instructions;
        }
    }
}
