/*
 * Turns a list of power spectra into a spectrogram bitmap in three stages.
 * ConvertPSDDataToByteArray scales each value linearly between minPSD and maxPSD into a byte grid
 * indexed [time, frequency], with frequency reversed. CreateSpectrogramBitmap then expands each
 * byte into three channels through ByteArrayToGrayscaleArray or ByteArrayToColorArray.
 * MakeBitmapFromColorByteArray writes those channels into a 32-bit bitmap whose width is the
 * number of spectra and whose height is the number of frequency bins.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace FFTAnalysis
{
    public static class ImageProcessor
    {
        /// <summary>
        /// PSD値をバイト配列に変換
        /// </summary>
        /// <param name="minPSD">カラーグラデーションの最小値</param>
        /// <param name="maxPSD">カラーグラデーションの最大値</param>
        public static byte[,] ConvertPSDDataToByteArray(List<double[]> psdDataList, double minPSD, double maxPSD, int minFreqIndex, int maxFreqIndex)
        {
            const int BYTE_MAX = 256;

            int timeLength = psdDataList.Count;
            // Inclusive count of bins, e.g. indices 10 to 20 give 11; each spectrum must hold at
            // least this many entries.
            int freqLength = maxFreqIndex - (minFreqIndex - 1);

            byte[,] byteArray = new byte[timeLength, freqLength];

            for (int i = 0; i < timeLength; i++)
            {
                double[] psdData = psdDataList[i];
                for (int j = 0; j < freqLength; j++)
                {
                    // Linear scaling: with minPSD -2 and maxPSD 8, a value of 3 gives 0.5 × 255 =
                    // 127.5, truncated to 127; values outside the range are clamped to 0 or 255
                    // below.
                    int psdByte = (int)((psdData[j] - minPSD) / (maxPSD - minPSD) * (BYTE_MAX - 1.0));
                    if (psdByte > 255)
                    {
                        psdByte = 255;
                    }
                    else if (psdByte < 0)
                    {
                        psdByte = 0;
                    }
                    // Stored mirrored, so the highest bin lands at index 0, which becomes the top
                    // row of the bitmap.
                    byteArray[i, freqLength - 1 - j] = (byte)psdByte;
                }
            }

            return byteArray;
        }

        /// <summary>
        /// スペクトログラムのビットマップを作成する
        /// </summary>
        public static Bitmap CreateSpectrogramBitmap(byte[,] byteArray, bool isColorScale)
        {
            byte[,,] colorByteArray;

            if (!isColorScale)
            {
                colorByteArray = ByteArrayToGrayscaleArray(byteArray);
            }
            else
            {
                colorByteArray = ByteArrayToColorArray(byteArray);
            }

            return MakeBitmapFromColorByteArray(colorByteArray);
        }

        /// <summary>
        /// byte配列をColorScale配列に変換
        /// </summary>
        public static byte[,,] ByteArrayToColorArray(byte[,] byteArray)
        {
            int timeLength = byteArray.GetLength(0);
            int freqLength = byteArray.GetLength(1);

            byte B = 0;
            byte G = 0;
            byte R = 0;
            double dataOfPoint;

            byte[,,] colorByteArray = new byte[timeLength, freqLength, 3];
            // Four bands of 64 values form a ramp from red through yellow and green to cyan and
            // then blue as the byte rises.
            for (int freqIndex = 0; freqIndex < freqLength; freqIndex++)
            {
                for (int timeIndex = 0; timeIndex < timeLength; timeIndex++)
                {
                    dataOfPoint = byteArray[timeIndex, freqIndex];

                    // 0 - 63
                    if (dataOfPoint <= 63)
                    {
                        B = 0;
                        // 0 gives pure red and 63 gives yellow with G at 255.
                        G = (byte)(dataOfPoint / 63 * 255);
                        R = 255;
                    }
                    // 64 - 127
                    else if (dataOfPoint > 63 && dataOfPoint <= 127)
                    {
                        B = 0;
                        G = 255;
                        // Red falls by 255/64 per step, e.g. 64 gives 251 and 127 gives 0.
                        R = (byte)(255 - (dataOfPoint - 63) / (127 - 63 + 1) * 255);
                    }
                    // 128 - 191
                    else if (dataOfPoint > 127 && dataOfPoint <= 191)
                    {
                        // Blue rises from 3 at 128 to 255 at 191, turning green into cyan.
                        B = (byte)((dataOfPoint - 127) / (191 - 127 + 1) * 255);
                        G = 255;
                        R = 0;
                    }
                    // 192 - 255
                    else if (dataOfPoint > 191 && dataOfPoint <= 255)
                    {
                        B = 255;
                        G = (byte)(255 - (dataOfPoint - 191) / (255 - 191 + 1) * 255);
                        R = 0;
                    }

                    // Channels are stored in B, G, R order at indices 0, 1 and 2.
                    colorByteArray[timeIndex, freqIndex, 0] = B;
                    colorByteArray[timeIndex, freqIndex, 1] = G;
                    colorByteArray[timeIndex, freqIndex, 2] = R;
                }
            }

            return colorByteArray;
        }

        /// <summary>
        /// byte配列をGrayScale配列に変換
        /// </summary>
        public static byte[,,] ByteArrayToGrayscaleArray(byte[,] byteArray)
        {
            int timeLength = byteArray.GetLength(0);
            int freqLength = byteArray.GetLength(1);

            byte[,,] grayscalebyteArray = new byte[timeLength, freqLength, 3];
            for (int freqIndex = 0; freqIndex < freqLength; freqIndex++)
            {
                for (int timeIndex = 0; timeIndex < timeLength; timeIndex++)
                {
                    byte gray = byteArray[timeIndex, freqIndex];

                    // Equal channels give a gray level equal to the byte.
                    grayscalebyteArray[timeIndex, freqIndex, 0] = gray;
                    grayscalebyteArray[timeIndex, freqIndex, 1] = gray;
                    grayscalebyteArray[timeIndex, freqIndex, 2] = gray;
                }
            }

            return grayscalebyteArray;
        }

        /// <summary>
        /// ColorScale配列からビットマップ画像を生成
        /// </summary>
        public static Bitmap MakeBitmapFromColorByteArray(byte[,,] colorByteArray)
        {
            int columns = colorByteArray.GetLength(0);
            int rows = colorByteArray.GetLength(1);

            // Width comes from the time dimension and height from the frequency dimension.
            Bitmap bmp = new Bitmap(columns, rows, PixelFormat.Format32bppArgb);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, columns, rows), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            IntPtr ptr = data.Scan0;

            // Packs four bytes per pixel, row by row; a 32-bit format has no row padding, so one
            // Marshal.Copy of columns·rows·4 bytes fills the locked area.
            byte[] values = new byte[columns * rows * 4];
            long counter = 0;
            for (int rowIndex = 0; rowIndex < rows; rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < columns; columnIndex++)
                {
                    // Channel indices are written in the order 2, 1, 0, followed by alpha 255 for
                    // a fully opaque pixel.
                    values[counter] = colorByteArray[columnIndex, rowIndex, 2];
                    values[counter + 1] = colorByteArray[columnIndex, rowIndex, 1];
                    values[counter + 2] = colorByteArray[columnIndex, rowIndex, 0];
                    values[counter + 3] = 255;
                    counter += 4;
                }
            }
            Marshal.Copy(values, 0, ptr, columns * rows * 4);
            // The copied bytes become part of the bitmap only once the bits are unlocked.
            bmp.UnlockBits(data);

            return bmp;
        }
    }
}
