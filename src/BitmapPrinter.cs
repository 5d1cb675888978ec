using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;

namespace TimeSeriesViewer
{
    /// <summary>
    /// Prints or previews a snapshot of Program.form1.panel1. The snapshot is retaken before each
    /// print and preview, so the output matches what the panel currently shows.
    /// </summary>
    public class BitmapPrinter
    {
        Bitmap bitMap;//印刷対象のビットマップ

        PrintDocument pd;//印刷に使用
        PageSetupDialog psd;//ページ設定画面
        PrintPreviewDialog ppd;//印刷プレビュー画面

        public BitmapPrinter()
        {
            ReloadBitmap();

            //PrintDocumentの作成
            pd = new PrintDocument();
            // This single page handler draws the whole bitmap and then reports no further pages,
            // so every job is exactly one page.
            pd.PrintPage +=new PrintPageEventHandler(pd_PrintPage);

            psd = new PageSetupDialog();
            // The setup dialog and the preview dialog share pd, so page settings chosen in setup
            // are also used by the preview.
            psd.Document = pd;

            ppd = new PrintPreviewDialog();
            ppd.Document = pd;
        }

        internal void ReloadBitmap()
        {
            // The previous snapshot is released here, not after each page, since a preview and a
            // print from it draw the same snapshot.
            if (bitMap != null) { bitMap.Dispose(); }
            bitMap = new Bitmap(Program.form1.panel1.Size.Width, Program.form1.panel1.Size.Height);
            Program.form1.panel1.DrawToBitmap(bitMap, Program.form1.panel1.ClientRectangle);
        }

        internal void Print()
        {
            ReloadBitmap();

            //PrintDialogクラスのインスタンスを作成
            PrintDialog pd_Dialog = new PrintDialog();

            //印刷の設定が保存されていない場合は、以下のコードを追加
            //これはpdのプロパティを初期化している（ページ範囲などを指
            //定可能にするため）
            pd_Dialog.PrinterSettings = new PrinterSettings();

            if (pd_Dialog.ShowDialog() == DialogResult.OK)
            {
                //印刷の設定をPrintDocumentオブジェクトに設定
                pd.DefaultPageSettings = psd.PageSettings;
                // The printer chosen in the print dialog is copied into both the page settings and
                // the document, so the printer and paper used by the job come from that dialog.
                pd.DefaultPageSettings.PrinterSettings = pd_Dialog.PrinterSettings;
                pd.PrinterSettings = pd_Dialog.PrinterSettings;

                pd.Print();

                //以下はデバッグ用
                MessageBox.Show(pd.PrinterSettings.DefaultPageSettings.PaperSize.PaperName);
                MessageBox.Show(pd.PrinterSettings.PrinterName);

                MessageBox.Show(pd.DefaultPageSettings.PaperSize.PaperName);
                MessageBox.Show(pd.DefaultPageSettings.PrinterSettings.PrinterName);
            }

            pd_Dialog.Dispose();
        }

        internal void PageSetup()
        {
            psd.ShowDialog();
        }

        internal void Preview()
        {
            ReloadBitmap();
            // Mono's preview leaves its own print controller on pd, which would keep a later
            // print from reaching the printer, so the one before the preview is put back.
            PrintController printController = pd.PrintController;
            ppd.ShowDialog();
            pd.PrintController = printController;
        }

        void pd_PrintPage(Object sender, PrintPageEventArgs e)
        {
            //印刷する
            try
            {
                // The bitmap is stretched to fill the margin rectangle, so its aspect ratio
                // follows the page margins rather than the panel.
                e.Graphics.DrawImage(bitMap, e.MarginBounds);
            }
            catch
            {
                MessageBox.Show("指定されたページ設定に問題があります");
            }

            //次のページがないことを指定
            e.HasMorePages = false;
        }
    }
}
