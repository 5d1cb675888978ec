/*
 * Loads a comma- or space-separated text file, read as code page 932, into parallel arrays of
 * timestamps and numbers. The first line gives the labels. Lines are skipped until the first one
 * whose first cell parses as a date, and every line from there on is a data row. A tree node for
 * the file gets one child per value column, where child i names the column that GetDataColumn(i)
 * returns.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace TimeSeriesViewer
{
    public class DataFile
    {
        public string name;
        public string[] labels;
        internal DateTime[] dateTimes;//[DateTimes.Length]
        internal double[,] data;

        public DateTime dataStartTime, dataEndTime;
        public TreeNode fileNode;
        public TreeNode[] labelNodes;

        public DataFile(string name)
        {
            this.name = name;
            
            using (StreamReader sr = new StreamReader(name, Encoding.GetEncoding(932)))
            {
                // Splitting on \n alone and dropping empty entries means blank lines never count
                // as rows; an empty file leaves sentences empty, so reading sentences[0] throws.
                string[] sentences = sr.ReadToEnd().Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                char deliminator='x';
                // Comma wins when the first line holds both characters, so "time,a b" is split on
                // commas only.
                if (sentences[0].Contains(",")) { deliminator = ','; }
                else if (sentences[0].Contains(" ")) { deliminator = ' '; }
                if (deliminator == 'x') { throw new Exception("このファイルはカンマ区切りでも半角スペース区切りでもありません"); }

                labels = sentences[0].Split(new string[] { deliminator.ToString() }, StringSplitOptions.RemoveEmptyEntries);

                int startLine = -1;

                for (int i = 0; i < sentences.Length; i++)
                {
                    string[] cells = sentences[i].Split(new string[] { deliminator.ToString() }, StringSplitOptions.RemoveEmptyEntries);

                    // Every line, header included, must split into exactly as many cells as there
                    // are labels, and at least two: a date plus one value.
                    if (cells.Length < 2 | cells.Length != labels.Length) { throw new Exception("分割に失敗したか、ファイルが長方形でありませんでした"); }

                    if (startLine == -1)
                    {//データの行を探してないなら

                        try
                        {
                            DateTime.Parse(cells[0]);
                            if (i == 0) { throw new Exception("見出し行が検出されませんでした"); }
                            startLine = i;//データの存在が確認されたら
                            // With 2 header lines in 100, startLine is 2, giving 98 rows of
                            // labels.Length − 1 values.
                            data = new double[sentences.Length - startLine, labels.Length - 1];
                            dateTimes = new DateTime[sentences.Length - startLine];
                        }
                        catch (FormatException)
                        {//年ごじをParseできなかったら見逃してやる
                            if (i == sentences.Length - 1) { throw new Exception("日付列が認識されませんでした"); }
                        }
                    }

                    if (startLine > 0)//データの行が確認されたら(「見出し行」チェックの部分が効いているのでstartLine==0の可能性はない)
                    {
                        // Once data has begun, a first cell that is not a date throws
                        // FormatException out of the constructor, while a bad number only becomes
                        // the missing-value marker.
                        dateTimes[i - startLine] = DateTime.Parse(cells[0]);
                        for (int j = 1; j < labels.Length; j++)
                        {
                            try
                            {
                                data[i - startLine, j - 1] = double.Parse(cells[j]);
                            }
                            catch
                            {
                                data[i - startLine, j - 1] = Common.欠損代表値;
                            }
                        }
                    }
                }
                // The span comes from the first and last rows as they stand in the file, so it is
                // the true range only when the rows are in time order.
                dataStartTime = dateTimes[0];
                dataEndTime = dateTimes[dateTimes.Length - 1];

                labelNodes = new TreeNode[labels.Length - 1];
                for (int i = 1; i < labels.Length; i++)
                {
                    labelNodes[i - 1] = new TreeNode(labels[i]);
                }
                fileNode = new TreeNode(name, labelNodes);
            }
        }

        public double[] GetDataColumn(int columnIndex)
        {
            double[] result = new double[data.GetLength(0)];
            for (int i = 0; i < data.GetLength(0); i++)
            {
                result[i] = data[i, columnIndex];
            }
            return result;
        }

        public DateTime[] DateTimes
        {
            get { return dateTimes; }
        }

        public double[,] Data
        {
            get { return data; }
        }
    }
}
