/*
 * Each test builds a fresh LogData, feeds it a sequence of key calls, then reads entries back
 * through its indexer to check the log text and the saved result.
 */
using WpfApplication1;
using Xunit;

namespace WpfApplication1.Tests
{
    // LogData driven in the order that Window1 calls it.
    public class LogDataTests
    {
        [Fact]
        public void OperationKeyThenCalcWritesTheCalculationLine()
        {
            var log = new LogData();

            // These four calls complete one entry, and ResultSave ends as the AddResult2 value,
            // 15.5.
            log.AddResult(12.5m, false);
            log.AddOperator("+");
            log.AddOperand(3m, false);
            log.AddResult2(15.5m, false);

            Assert.Equal("12.5 + 3 = 15.5", log[0].LogRecLine);
            Assert.Equal(15.5m, log[0].ResultSave);
        }

        [Fact]
        public void SecondOperatorKeyReplacesTheFirst()
        {
            var log = new LogData();

            log.AddResult(7m, false);
            log.AddOperator("+");
            // With no operand yet, only the latest operator stays after 7, with its trailing
            // space.
            log.AddOperator("-");

            Assert.Equal("7 - ", log[0].LogRecLine);
            Assert.Equal(7m, log[0].ResultSave);
        }

        [Theory]
        [InlineData(1234567.5, true, "1,234,567.5")]
        [InlineData(3, false, "3")]
        public void NumconvertTrimsZerosInBothModes(decimal value, bool commaedit, string expected)
        {
            Assert.Equal(expected, new LogData().numconvert(value, commaedit));
        }

        [Fact]
        public void MemoryPlusWritesTheNewMemoryAboveItsSum()
        {
            var log = new LogData();

            log.AddResult(0m, false);
            log.AddOperator("+");
            log.AddOperand(5m, false);
            log.AddResult2(5m, false);
            // An AddResult after a finished calculation opens a new entry at index 0, pushing the
            // finished line to index 1.
            log.AddResult(5m, false);

            Assert.Equal("5", log[0].LogRecLine);
            Assert.Equal("0 + 5 = 5", log[1].LogRecLine);
        }
    }
}
