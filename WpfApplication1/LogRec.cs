/*
 * Keeps a calculator-style history in which index 0 is the line being built. AddResult inserts a
 * new top entry, and later calls append operators and operands to it or replace it with a result.
 * Each change builds a new LogRec and swaps it in with SetItem, so the ObservableCollection raises
 * a change event that a bound list can show. Numbers are written as fixed decimals or with ja-JP
 * grouping and no currency symbol. ItemsControlUtil finds the first ScrollViewer inside an
 * ItemsControl's visual tree.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Globalization;

namespace WpfApplication1
{
    // LogRecord
    public class LogRec
    {
        public string LogRecLine  {get; set;}
        public decimal ResultSave {get; set;}

        public LogRec()
        {
            LogRecLine = "";
            ResultSave = 0;
        }

        public override string ToString()
        {
            return LogRecLine;
        }
    }

    // LogCollection
    public class LogCollection: ObservableCollection<LogRec>
    {
        public LogCollection():base()
        {

        }


    }

    // LogData
    public class LogData: LogCollection
    {

        // NEW演算記録追加
        public void AddResult(decimal rs, bool commaedit)
        {
            var  v = new LogRec();

            v.LogRecLine = numconvert(rs, commaedit);
            v.ResultSave = rs;
            // Newest entries go first, and the other methods all read and replace index 0, so this
            // call has to come before them.
            Insert(0, v);
        }

        // 演算記録追加(=付き結果)
        public void AddResult2(decimal rs, bool commaedit)
        {
            var v = new LogRec();

            // This reads this[0], so it throws on an empty log; it turns a top line of 5 + 3 into
            // 5 + 3 = 8.
            v.LogRecLine = this[0].LogRecLine + " = ";
            v.LogRecLine += numconvert(rs, commaedit);
            v.ResultSave = rs;
            SetItem(0, v);
        }

        // 演算結果をセット
        public void SetResult(decimal rs, bool commaedit)
        {
            var v = new LogRec();

            v.LogRecLine = numconvert(rs, commaedit);
            v.ResultSave = rs;
            SetItem(0, v);
        }

        public string numconvert(decimal rs, bool commaedit)
        {
            string s = "";

            if (commaedit == false)
            {
                // Writes 15 fixed decimals with no grouping, so 2.5 becomes 2.500000000000000
                // before the trimming below.
                s = string.Format("{0:F15}", rs);
            }
            else
            {
                // Start NumberFormat.ja-JP
                CultureInfo jp = new CultureInfo("ja-JP", false);
                CultureInfo provider = (CultureInfo)jp.Clone();

                NumberFormatInfo nfi = provider.NumberFormat;

                // With the symbol blank, C15 under ja-JP writes 1234.5 as 1,234.500000000000000,
                // which trims to 1,234.5.
                nfi.CurrencySymbol = "";
                // End NumberFormat.ja-JP
                s = rs.ToString("C15", provider);
            }

            // Fixed 15-place formatting pads with zeros; trimming them and then a bare '.' turns
            // 12.500000000000000 into 12.5 and 3.000000000000000 into 3.
            s = s.TrimEnd('0');
            s = s.TrimEnd('.');
            // F15 writes the current culture's separator, which may be a comma.
            s = s.TrimEnd(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray());

            return s;
        }

        // 演算記録に演算子を追加   
        public void AddOperator(string op)
        {
            var v = new LogRec();

            v.LogRecLine = this[0].LogRecLine;
            v.ResultSave = this[0].ResultSave;

            string st = "+-/* ";
            // Stripping trailing operators and spaces first lets a second operator key replace the
            // first, so 5 + followed by - gives 5 - rather than 5 + -.
            v.LogRecLine = v.LogRecLine.TrimEnd(st.ToCharArray());

            // 演算記録に演算子を追加
            var sr = String.Format(" {0} ", op);
            v.LogRecLine += sr;
            SetItem(0, v);
        }

        // 演算記録をセットする用
        public void AddOperand(decimal operand, bool commaedit)
        {
            var v = new LogRec();

            v.LogRecLine = this[0].LogRecLine;
            v.ResultSave = this[0].ResultSave;
            // ResultSave is copied from the top entry unchanged, so appending an operand changes
            // only the displayed text.
            v.LogRecLine += numconvert(operand, commaedit);
            SetItem(0, v);
        }

    }

    public static class ItemsControlUtil
    {
        /// <summary>
        /// Returns null when no ScrollViewer is found.
        /// </summary>
        public static ScrollViewer GetScrollViewer(this ItemsControl itemsControl)
        {
            return ScrollViewerFind(itemsControl);
        }

        private static ScrollViewer ScrollViewerFind(DependencyObject control)
        {
            // Searches depth-first, checking each child before its subtree, and returns the first
            // match. Before the visual tree is built there are no children, and the result is
            // null.
            int ct = VisualTreeHelper.GetChildrenCount(control);
            for (int i = 0; i < ct; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(control, i);

                ScrollViewer scroller = child as ScrollViewer;
                if (scroller != null)
                {
                    return scroller;
                }

                scroller = ScrollViewerFind(child);
                if (scroller != null)
                {
                    return scroller;
                }
            }
            return null;
        }
    }
}
