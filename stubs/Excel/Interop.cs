// 替身: Excel 的对象模型 (Microsoft.Office.Interop.Excel) 在这里不能运行。
// 只按加载项的调用写成: 单元格保存在内存里，工作簿文件是单元格的纯文本形式。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlInsertShiftDirection { xlShiftDown, xlShiftToRight }
    public enum XlDeleteShiftDirection { xlShiftUp, xlShiftToLeft }
    public delegate void WorkbookAfterSaveHandler(Workbook Wb, bool Success);
    public delegate void SheetHandler(object Sh, Range Target);

    public class Application : IServiceProvider
    {
        public event WorkbookAfterSaveHandler WorkbookAfterSave;
        public event SheetHandler SheetChange;
        public event SheetHandler SheetSelectionChange;
        //单元格、工作表或工作簿改变后，窗口据此重画
        internal event EventHandler Changed;
        private bool screenUpdating = true;

        public Workbooks Workbooks { get; } = new Workbooks();
        public Office.Core.CommandBars CommandBars { get; } = new Office.Core.CommandBars();
        public Workbook ActiveWorkbook { get; internal set; }
        public Worksheet ActiveSheet => ActiveWorkbook?.ActiveSheet;
        public Sheets Sheets => ActiveWorkbook?.Worksheets;
        public Range Selection => ActiveSheet?.selection;
        public Range ActiveCell => Selection?[1, 1];

        public bool ScreenUpdating
        {
            get { return screenUpdating; }
            set { screenUpdating = value; OnChanged(); }
        }

        public Application()
        {
            Workbooks.application = this;
            // Every new Application here already has one workbook, Book1, which has no folder.
            // Excel started through automation has no workbook open.
            Workbooks.Open("Book1");
        }

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(this) ? this : null;
        }

        internal void OnChanged()
        {
            if (screenUpdating) Changed?.Invoke(this, EventArgs.Empty);
        }

        internal void OnSheetChange(Range target)
        {
            SheetChange?.Invoke(target.Worksheet, target);
        }

        internal void OnSelectionChange(Range target)
        {
            SheetSelectionChange?.Invoke(target.Worksheet, target);
        }

        internal void OnAfterSave(Workbook wb, bool success)
        {
            WorkbookAfterSave?.Invoke(wb, success);
        }
    }

    /// <summary>
    /// Workbooks and Sheets are zero-based lists here, unlike Excel's collections, which count from
    /// 1. The host form relies on this when it uses a combo box position directly as the index.
    /// </summary>
    public class Workbooks : List<Workbook>
    {
        internal Application application;

        //打开工作簿文件，它成为活动工作簿；不存在或为空的文件是一张空白的 Sheet1
        public Workbook Open(string Filename)
        {
            // A missing file gives a blank workbook here, whereas Excel raises an error.
            Workbook wb = new Workbook(application, Filename);
            Add(wb);
            application.ActiveWorkbook = wb;
            application.OnChanged();
            return wb;
        }
    }

    public class Workbook
    {
        public Application Application { get; }
        public string FullName { get; }
        public string Name => Path.GetFileName(FullName);
        public Sheets Worksheets { get; } = new Sheets();
        public Worksheet ActiveSheet { get; internal set; }

        internal Workbook(Application application, string fullName)
        {
            Application = application;
            FullName = fullName;
            string[] lines = File.Exists(fullName) ? File.ReadAllLines(fullName) : new string[0];
            foreach (string line in lines)
            {
                // 一行一个工作表名，或 工作表名<Tab>行<Tab>列<Tab>值
                string[] parts = line.Split(new[] { '\t' }, 4);
                if (parts.Length == 1) Worksheets.Add(new Worksheet(this, line));
                else Worksheets[parts[0]].cells[(int.Parse(parts[1]), int.Parse(parts[2]))] = parts[3];
            }
            if (Worksheets.Count == 0) Worksheets.Add(new Worksheet(this, "Sheet1"));
            ActiveSheet = Worksheets[0];
        }

        //保存到自己的文件；没有文件夹的新工作簿(Book1)无处可存，保存不成功
        public void Save()
        {
            bool success = Path.GetDirectoryName(FullName) != "";
            if (success) SaveCopyAs(FullName);
            Application.OnAfterSave(this, success);
        }

        public void SaveCopyAs(string Filename)
        {
            List<string> lines = new List<string>();
            foreach (Worksheet sheet in Worksheets)
            {
                lines.Add(sheet.Name);
                lines.AddRange(sheet.cells.Select(c => sheet.Name + "\t" + c.Key.Item1 + "\t" + c.Key.Item2 + "\t" + c.Value));
            }
            File.WriteAllLines(Filename, lines);
        }

        public void Close()
        {
            Application.Workbooks.Remove(this);
            if (Application.ActiveWorkbook == this) Application.ActiveWorkbook = Application.Workbooks.LastOrDefault();
            Application.OnChanged();
        }
    }

    public class Sheets : List<Worksheet>
    {
        /// <summary>
        /// A name that is not in the list gives null here, whereas Excel raises an error.
        /// </summary>
        public Worksheet this[string name] => Find(s => s.Name == name);
    }

    public class Worksheet
    {
        internal const int MaxRow = 1048576, MaxColumn = 16384;
        internal Dictionary<(int, int), object> cells = new Dictionary<(int, int), object>();
        internal Range selection;
        private string name;

        public Workbook Parent { get; }
        public Range Cells => new Range(this, 1, 1, MaxRow, MaxColumn);

        public string Name
        {
            get { return name; }
            set { name = value; Parent.Application.OnChanged(); }
        }

        internal Worksheet(Workbook parent, string name)
        {
            Parent = parent;
            this.name = name;
            selection = new Range(this, 1, 1, 1, 1);
        }
    }

    public class Range : IEnumerable
    {
        internal readonly int LastRow, LastColumn;

        public Worksheet Worksheet { get; }
        public int Row { get; }
        public int Column { get; }
        public Range Cells => this;
        public int Count => (LastRow - Row + 1) * (LastColumn - Column + 1);
        public Range EntireRow => new Range(Worksheet, Row, 1, LastRow, Worksheet.MaxColumn);
        public Range EntireColumn => new Range(Worksheet, 1, Column, Worksheet.MaxRow, LastColumn);
        public Range this[int row, int col] => new Range(Worksheet, Row + row - 1, Column + col - 1, Row + row - 1, Column + col - 1);

        internal Range(Worksheet sheet, int row, int col, int lastRow, int lastCol)
        {
            Worksheet = sheet;
            Row = row;
            Column = col;
            LastRow = lastRow;
            LastColumn = lastCol;
        }

        //读左上角单元格的值；写入区域内每个单元格
        public object value
        {
            // The getter returns one value even for a range of many cells, whereas Excel returns a
            // two-dimensional array for such a range.
            get
            {
                object v;
                return Worksheet.cells.TryGetValue((Row, Column), out v) ? v : null;
            }
            set
            {
                foreach (Range cell in this)
                {
                    if (value == null) Worksheet.cells.Remove((cell.Row, cell.Column));
                    else Worksheet.cells[(cell.Row, cell.Column)] = value;
                }
                Worksheet.Parent.Application.OnChanged();
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int r = Row; r <= LastRow; r++)
                for (int c = Column; c <= LastColumn; c++)
                    yield return new Range(Worksheet, r, c, r, c);
        }

        //选中区域，它成为活动工作表的选区
        public void Select()
        {
            // Here selecting a range also activates its sheet and workbook. In Excel, selecting on
            // a sheet that is not active raises an error.
            Worksheet.selection = this;
            Worksheet.Parent.ActiveSheet = Worksheet;
            Worksheet.Parent.Application.ActiveWorkbook = Worksheet.Parent;
            Worksheet.Parent.Application.OnSelectionChange(this);
        }

        //插入同样大小的空白区域；不给方向时整列右移，其他下移
        public void Insert(object Shift = null)
        {
            Move(Shift is XlInsertShiftDirection ? Equals(Shift, XlInsertShiftDirection.xlShiftDown) : !IsEntireColumn, 1);
        }

        //删除区域；不给方向时整列左移，其他上移
        public void Delete(object Shift = null)
        {
            Move(Shift is XlDeleteShiftDirection ? Equals(Shift, XlDeleteShiftDirection.xlShiftUp) : !IsEntireColumn, -1);
        }

        private bool IsEntireColumn => Row == 1 && LastRow == Worksheet.MaxRow;

        //同列(下移/上移)或同行(右移/左移)中区域起处以后的单元格移开或移回，删除时区域内的单元格去掉
        private void Move(bool down, int sign)
        {
            int start = down ? Row : Column, end = down ? LastRow : LastColumn;
            Dictionary<(int, int), object> moved = new Dictionary<(int, int), object>();
            foreach (KeyValuePair<(int, int), object> cell in Worksheet.cells)
            {
                int r = cell.Key.Item1, c = cell.Key.Item2;
                int pos = down ? r : c, across = down ? c : r;
                bool inBand = down ? across >= Column && across <= LastColumn : across >= Row && across <= LastRow;
                if (inBand && sign < 0 && pos >= start && pos <= end) continue;
                if (inBand && pos >= (sign > 0 ? start : end + 1)) pos += sign * (end - start + 1);
                moved[down ? (pos, c) : (r, pos)] = cell.Value;
            }
            Worksheet.cells = moved;
            Worksheet.Parent.Application.OnChanged();
        }
    }
}
