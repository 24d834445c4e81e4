/*
 * Holds the fields of one block header decoded from a raw byte array. SetData reads the fields at
 * fixed byte offsets with BitConverter, which uses the machine's byte order, and read-only
 * properties expose most of them. The two one-byte flags count as true only when they equal
 * exactly 1. Any read failure, such as a null or too-short array, is rethrown as FAException with
 * the original as its inner exception.
 */
using System;
using System.IO;

namespace FFTAnalysis.File
{
    /// <summary>
    /// ブロックヘッダのクラス
    /// </summary>
    internal class BlockHeader
    {
        /// <summary>
        /// トレース番号
        /// </summary>
        private int m_traceNumber;

        /// <summary>
        /// ブロック番号
        /// </summary>
        private int m_blockNumber;

        /// <summary>
        /// トレース取得開始時刻
        /// </summary>
        private double m_traceOffset;

        /// <summary>
        /// ブロック取得開始時刻
        /// </summary>
        private double m_blockOffset;

        /// <summary>
        /// ブロック内のデータ数
        /// </summary>
        private int m_dataPointCount;

        /// <summary>
        /// 最初のブロックかどうか
        /// </summary>
        private byte m_isFirstBlock;

        /// <summary>
        /// 最後のブロックかどうか
        /// </summary>
        private byte m_isLastBlock;

        /// <summary>
        /// Loop number, read from the four bytes at offset 30.
        /// </summary>
        private int m_loopNumber;

        /// <summary>
        /// Filled from the single byte at offset 34, widened to int.
        /// </summary>
        private int m_stepNumber;

        /// <summary>
        /// ブロックデータのサイズ
        /// </summary>
        /// <returns>bytes</returns>
        private int m_blockDataSize;

        /// <summary>
        /// トレース番号を取得
        /// </summary>
        public int TraceNumber
        {
            get
            {
                return m_traceNumber;
            }
        }

        /// <summary>
        /// ブロック番号
        /// </summary>
        public int BlockNumber
        {
            get
            {
                return m_blockNumber;
            }
        }

        /// <summary>
        /// トレース取得開始時刻
        /// </summary>
        public double TraceOffset
        {
            get
            {
                return m_traceOffset;
            }
        }

        /// <summary>
        /// ブロック内のデータ数
        /// </summary>
        public int DataPointCount
        {
            get
            {
                return m_dataPointCount;
            }
        }

        /// <summary>
        /// 最初のブロックかどうか
        /// </summary>
        public bool IsFirstBlock
        {
            get
            {
                // Any value other than 1, including other nonzero bytes, reads as false.
                return m_isFirstBlock == 1 ? true : false;
            }
        }

        /// <summary>
        /// 最後のブロックかどうか
        /// </summary>
        public bool IsLastBlock
        {
            get
            {
                return m_isLastBlock == 1 ? true : false;
            }
        }

        /// <summary>
        /// ブロックデータのサイズ
        /// </summary>
        /// <returns>bytes</returns>
        public int BlockDataSize
        {
            get
            {
                return m_blockDataSize;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BlockHeader()
        {
        }

        /// <summary>
        /// データを設定
        /// </summary>
        /// <param name="src">設定データ</param>
        public void SetData(byte[] src)
        {
            try
            {
                // Layout: 0 trace number, 4 block number, 8 and 16 trace and block start times as
                // doubles, 24 data count, 28 and 29 flags, 30 loop number, 34 step byte, 35 data
                // size; the array needs at least 39 bytes.
                m_traceNumber = BitConverter.ToInt32(src, 0);
                m_blockNumber = BitConverter.ToInt32(src, 4);
                m_traceOffset = BitConverter.ToDouble(src, 8);
                m_blockOffset = BitConverter.ToDouble(src, 16);
                m_dataPointCount = BitConverter.ToInt32(src, 24);
                m_isFirstBlock = src[28];
                m_isLastBlock = src[29];
                m_loopNumber = BitConverter.ToInt32(src, 30);
                m_stepNumber = src[34];
                m_blockDataSize = BitConverter.ToInt32(src, 35);
            }
            catch (Exception e)
            {
                // An out-of-range offset throws partway through, so fields read before it keep
                // their new values.
                throw new FAException("An error ocurred in reading the block header.", e);
            }
        }
    }
}
