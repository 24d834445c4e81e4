using System.IO;

namespace FFTAnalysis.File
{
    /// <summary>
    /// A class to read trace data from an exp file.
    /// </summary>
    public class Reader : System.IDisposable
    {
        /// <summary>
        /// File layout is a 123-byte header, then traces. Each trace is a run of blocks, each a
        /// 39-byte block header followed by BlockDataSize bytes of interleaved 16-bit samples.
        /// </summary>
        private System.IO.FileStream m_stream;

        /// <summary>
        /// A class to store header data
        /// </summary>
        private HeaderInfo m_headerInfo;
        public HeaderInfo Header
        {
            get
            {
                return m_headerInfo;
            }
        }


        /// <summary>
        /// Stays at -1 until the first ReadOneTrace, and each call increments it, so TraceCount is
        /// the number of traces read.
        /// </summary>
        private int m_currentTraceNumber = -1;
        /// <summary>
        /// The current trace number
        /// </summary>
        public int CurrentTraceNumber
        {
            get { return m_currentTraceNumber; }
        }


        public int TraceCount
        {
            get { return m_currentTraceNumber + 1; }
        }

        /// <summary>
        /// A buffer (array) to hold one trace
        /// (Data of all acquired channels are including)
        /// </summary>
        private byte[] m_currentTraceBuffer;

        /// <summary>
        /// A trace offset at the current trace in msec
        /// </summary>
        private double m_currentTraceOffset;

        /// <summary>
        /// A trace offset at the current trace in msec
        /// </summary>
        public double CurrentTraceOffset
        {
            get { return m_currentTraceOffset; }
        }

        /// <summary>
        /// An actual number of data at the current trace
        /// Note: This is the count of a active channel
        /// i.e., a number of data included m_currentTraceBuffer/numOfActiveChannel
        /// </summary>
        private int m_traceSize;

        /// <summary>
        /// Trace size of the last requested in sampling points.
        /// (equivalent to duration in msec) 
        /// </summary>
        private long m_lastRequestedTraceSize = -1;

        /// <summary>
        /// Obtained data to be analyzed
        /// </summary>
        private double[] m_outputBuffer;

        /// <summary>
        /// Number of data of the first trace
        /// </summary>
        private int m_firstTraceSize = -1;

        /// <summary>
        /// Trace size of the first trace in sampling points.
        /// Should be (Duration in msec)*(sampling frequency in kHz) /(number of the active channel).
        /// Cannot be used for trace size calculation because the RMA version cannot to set the duration.
        /// (equivalent to duration in msec) 
        /// </summary>
        public int FirstTraceSize
        {
            get { return m_firstTraceSize; }
        }

        /// <summary>
        /// If there is a trace that was not read
        /// </summary>
        private bool m_isLackEndTrace;

        /// <summary>
        /// If there is a trace that was not read
        /// </summary>
        /// <returns></returns>
        public bool IsLackEndOfTrace
        {
            get { return m_isLackEndTrace; }
        }

        /// <summary>
        /// Constructor. 
        /// Take the header information
        /// </summary>
        public Reader(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
            {
                throw new FAException("The file has not been found.");
            }
            m_stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            try
            {
                // The first trace is measured right after the header, and TryReadFirstTrace
                // restores the position.
                byte[] headerData = new byte[123];
                m_stream.Read(headerData, 0, headerData.Length);
                m_headerInfo = new HeaderInfo(headerData);

                var traceInfo = TryReadFirstTrace();
                // Length is in 16-bit samples over all channels, so dividing gives samples per
                // channel.
                m_firstTraceSize = traceInfo.Length / this.Header.ActiveChannelCount;
            }
            catch
            {
                // Closes the stream before rethrowing, so a failed construction leaves no open
                // file.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Reset the stream, trace buffer, and length to be read.
        /// </summary>
        public void Reset()
        {
            if (m_stream == null) return;
            m_currentTraceNumber = -1;
            m_isLackEndTrace = false;
            // Skip the fixed 123-byte file header to reach the first trace.
            m_stream.Seek(123, SeekOrigin.Begin);
        }

        /// <summary>
        /// Dispose fileStream 
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing after the first, since the stream is then null.
            lock (this)
            {
                if (m_stream != null)
                {
                    m_stream.Close();
                    m_stream = null;
                }
            }
        }

        /// <summary>
        /// Read a trace data at the startPos (in data, not in msec) with the duration of requestTraceSize (in data, not in msec)
        /// All of the active channel data are included. Thus, the number of the data is active channel * requestTraceSize
        /// </summary>
        /// <param name="startPos">Starting position from the trace start in sampling points (in 1ch, not in msec)</param>
        /// <param name="requestTraceSize">Requested trace length in sampling points (in 1ch, not in msec)</param>
        /// <returns>Obtained number of data</returns>
        public int ReadOneTrace(long startPos, long requestTraceSize)
        {
            if (requestTraceSize <= 0)
            {
                return 0;
            }
            // Convert per-channel sample counts to bytes, two bytes per sample per active channel.
            // Start 100 and size 1000 with 2 channels become 400 and 4000.
            startPos = startPos * 2 * m_headerInfo.ActiveChannelCount;
            requestTraceSize = requestTraceSize * 2 * m_headerInfo.ActiveChannelCount;
            m_traceSize = 0;
            // Starts at -2 so the first increment leaves it negative and it adopts the first
            // header's block number. Later blocks must then be consecutive.
            int blockIndex = -2;
            // Incremented before reading, and every block header must carry this trace number.
            m_currentTraceNumber++;
            if (m_lastRequestedTraceSize != requestTraceSize)
            {
                // May shrink requestTraceSize to fit the expected trace length.
                m_currentTraceBuffer = CreateTraceBuffer(m_headerInfo, startPos, ref requestTraceSize);
            }

            byte[] blockByteArray = new byte[39];
            BlockHeader blockHeader = new BlockHeader();
            do
            {
                blockIndex++;

                // Read the block header and check the trace number and block number
                int readSize = m_stream.Read(blockByteArray, 0, 39);
                // A short header read means end of file. If nothing was read, the trace counter is
                // rolled back.
                if (readSize < 39) // Has reached to the end of the trace
                {
                    m_isLackEndTrace = true;
                    if (m_firstTraceSize < 0)
                    {
                        m_firstTraceSize = m_traceSize;
                    }
                    if (m_traceSize <= 0)
                    {
                        m_currentTraceNumber--;
                    }
                    return m_traceSize;
                }

                blockHeader.SetData(blockByteArray);
                m_currentTraceOffset = blockHeader.TraceOffset;

                if (blockIndex < 0)
                {
                    blockIndex = blockHeader.BlockNumber;
                }

                if (!CheckNumbers(m_currentTraceNumber, blockIndex, blockHeader))
                {
                    throw new FAException("An error occurred in the block number. Trace: " + m_currentTraceNumber + ", block: " + blockIndex);
                }

                // Read band data
                long remainBlockSize = blockHeader.BlockDataSize;
                // Skipping startPos bytes can span several blocks, and PreSeek carries the
                // remainder forward.
                if (startPos > 0)
                {
                    PreSeek(blockHeader, ref startPos, ref remainBlockSize);
                }
                // Read trace data
                int readBlockSize = (int)((remainBlockSize < requestTraceSize) ? remainBlockSize : requestTraceSize);
                if (readBlockSize > 0)
                {
                    ReadBlock(readBlockSize, ref requestTraceSize, ref remainBlockSize);
                }
                // Seek past the unread rest of the block so the stream sits on the next block
                // header. Blocks are walked to the last one even after the request is filled,
                // leaving the stream at the next trace.
                if (remainBlockSize > 0)
                {
                    m_stream.Seek(remainBlockSize, SeekOrigin.Current);
                }
            } while (!blockHeader.IsLastBlock);

            return m_traceSize;
        }

        /// <summary>
        /// Create a trace buffer
        /// </summary>
        private byte[] CreateTraceBuffer(HeaderInfo info, long startPos, ref long requestedSize)
        {
            int activeChannelNum = info.ActiveChannelCount;
            // Expected trace bytes plus 35 per block plus 1024 spare. Duration 100, frequency
            // 10000, 2 channels and 4 blocks give 4000 + 140 + 1024 = 5164.
            int traceByteLength = (int)(2 * info.TraceDuration * info.SamplingFrequency * activeChannelNum / 1000 + (info.BlockPerTrace * 35)) + 1024;
            if (startPos + requestedSize > traceByteLength)
            {
                requestedSize = traceByteLength - startPos;
            }
            byte[] buffer = new byte[requestedSize]; // the requestTrace size must be set
            return buffer;
        }

        /// <summary>
        /// Check block No. and trace No to make sure they match
        /// </summary>
        private bool CheckNumbers(int traceNumber, int blockNumber, BlockHeader header)
        {
            return (header.TraceNumber == traceNumber) && (header.BlockNumber == blockNumber);
        }

        /// <summary>
        /// Skip to the starting position from the block start
        /// </summary>
        private void PreSeek(BlockHeader blockHeader, ref long startPos, ref long remainBlockSize)
        {
            // Skip at most the whole block, and any rest of startPos carries to the next block.
            long skipPointsInBlock = (blockHeader.BlockDataSize < startPos) ? blockHeader.BlockDataSize : startPos; // the height of block is blockHeader.BlockDataSize.
            m_stream.Seek(skipPointsInBlock, SeekOrigin.Current);
            remainBlockSize = remainBlockSize - skipPointsInBlock;
            startPos = startPos - skipPointsInBlock;
        }


        /// <summary>
        /// Read one block. The block seems to be equivalent to trace in the space direction.
        /// </summary>
        private void ReadBlock(int readBlockSize, ref long requestTraceSize, ref long remainBlockSize)
        {
            // m_traceSize counts 16-bit samples over all channels, so its byte offset is twice
            // that. Counters advance by the bytes actually read, which can be fewer than
            // requested.
            int readCount = m_stream.Read(m_currentTraceBuffer, m_traceSize * 2, readBlockSize); // At this step, the buffer size equals to requestedTraceSize.
            requestTraceSize = requestTraceSize - readCount;
            remainBlockSize = remainBlockSize - readCount;
            m_traceSize = m_traceSize + (readCount / 2);
        }


        /// <summary>
        /// Try to read the 1st trace to obtain size. This does not use the fft trace buffer because of differnt trace size.
        /// </summary>
        public TraceInfo TryReadFirstTrace()
        {
            // The position is restored at the end, so this measures the trace without consuming
            // it.
            long tempStartPos = m_stream.Position;
            TraceInfo info = new TraceInfo();

            byte[] blockByteArray = new byte[39];
            BlockHeader blockHeader = new BlockHeader();
            do
            {
                // Counted before the read, so a short read at end of file still adds one.
                info.BlockCount++;

                // Read the block header and check the trace number and block number
                int readSize = m_stream.Read(blockByteArray, 0, 39);
                if (readSize < 39)
                {
                    break;
                }

                blockHeader.SetData(blockByteArray);
                m_currentTraceOffset = blockHeader.TraceOffset;
                info.Offset = blockHeader.TraceOffset;

                // Read band data
                m_stream.Seek(blockHeader.BlockDataSize, SeekOrigin.Current);
                // Bytes divided by two gives 16-bit samples over all channels.
                info.Length += blockHeader.BlockDataSize / 2; // Since size = sampling * number of active channel

                if (info.MaxBlockSize < blockHeader.BlockDataSize)
                {
                    info.MaxBlockSize = blockHeader.BlockDataSize;
                }
                if (info.MinBlockSize > blockHeader.BlockDataSize)
                {
                    info.MinBlockSize = blockHeader.BlockDataSize;
                }

            } while (!blockHeader.IsLastBlock);

            m_stream.Seek(tempStartPos, SeekOrigin.Begin);
            return info;
        }


        /// <summary>
        /// Get analysis target data of the indicated channel.
        /// </summary>
        /// <param name="index">Channel index (calculated from zero)</param>
        public double[] GetChannelData(int index)
        {
            if (m_currentTraceBuffer == null)
            {
                return null;
            }
            // Length is m_traceSize divided by the active channel count.
            double[] buffer = CreateOutputBuffer(m_headerInfo, m_traceSize);
            // Bytes per interleaved frame, one 16-bit sample per active channel.
            int traceLength = m_headerInfo.ActiveChannelCount * 2;
            int channelIndex = GetChannelIndex(m_headerInfo, index);
            for (int i = 0; i < buffer.Length; i++)
            {
                // Sample i of the channel sits at i·frame + position·2. With 3 active channels and
                // position 2, sample 5 starts at byte 34. Raw counts are scaled by
                // ToMvConversionFactor × 1000.
                buffer[i] = System.BitConverter.ToInt16(m_currentTraceBuffer, i * traceLength + channelIndex * 2) * (m_headerInfo.ToMvConversionFactor * 1000);
            }
            return buffer;
        }

        /// <summary>
        /// Create an output array of the indicated channel 
        /// </summary>
        private double[] CreateOutputBuffer(HeaderInfo info, int traceSize)
        {
            int activeChannelNum = info.ActiveChannelCount;
            int requestedSize = traceSize / activeChannelNum;
            double[] buffer = new double[requestedSize];
            return buffer;
        }

        /// <summary>
        /// Obtain Channnel index for data getting
        /// </summary>
        private int GetChannelIndex(HeaderInfo info, int channel)
        {
            // Returns -1 for an inactive channel, so index must name an active channel.
            if (info.IsActiveChannel(channel) == 0)
            {
                return -1;
            }
            int index = 0;
            // Position among active channels, found by summing IsActiveChannel over all lower
            // channels.
            for (int i = 0; i < channel; i++)
            {
                index += info.IsActiveChannel(i);
            }
            return index;
        }
    }
}
