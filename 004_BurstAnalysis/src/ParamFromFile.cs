/*
 * Saves and restores the analysis settings between sessions as two XML files in the user's
 * application-data folder: a trace count (BurstTraceIni.xml) and the detection parameters, chart
 * display settings and batch-export options (BurstIni.xml). On load, SetTraceXmlFile must run
 * before SetParamFromXmlFile, because the stored trace count decides how many chart entries per
 * channel and chart are read back. SetParamFromXmlFile first fills default parameters and default
 * chart settings, then overwrites them from the file if it exists. On save, WriteParamToXmlFile
 * flattens the main form's three-dimensional chart settings into flat arrays and copies the
 * batch-export manager's settings before serializing.
 */
using Burst_Analysis.data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace Burst_Analysis
{
    //電源offのデータから設定を復元するためのクラスです。
    class ParamFromFile
    {
        /// <summary>
        /// Size of the trace dimension of the chart settings array, so trace indexes run from 0 to
        /// 99.
        /// </summary>
        const int MAX_TRACE_COUNT = 100;
        /// <summary>
        /// Set only by SetTraceXmlFile; stays 0 when BurstTraceIni.xml does not exist, in which
        /// case no chart entries are restored.
        /// </summary>
        int _traceCount;
        BurstDetectionParameters[] _param;
        /// <summary>
        /// Serializable container that is rebuilt on every load and every write; it carries the
        /// flattened chart arrays and the batch-export fields.
        /// </summary>
        xlmSaveParam _saveParam;
        MainForm _mainForm;
        /// <summary>
        /// Indexed as [channel, chart 0..4, trace 0..MAX_TRACE_COUNT-1].
        /// </summary>
        ChartDisplayParam[,,] _chartDisplayParams;

        public BurstDetectionParameters[] Param
        {
            get { return _param; }
            set { _param = value; } 
        }

        public ChartDisplayParam[,,] ChartDisplayParams
        {
            get
            {
                return _chartDisplayParams; 
            }
            set
            {
                _chartDisplayParams = value; 
            }
        }

        public ParamFromFile(MainForm frameForm)
        {
            _mainForm = frameForm;
        }

        /// <summary>
        /// Reads the trace count that WriteTraceCountToXmlFile stored; this must run before
        /// SetParamFromXmlFile, which uses _traceCount.
        /// </summary>
        public void SetTraceXmlFile()
        {
            string iniTracePath = Application.UserAppDataPath + "\\BurstTraceIni.xml";
            if (!File.Exists(iniTracePath))
                return;

            // The file holds a single serialized int, not a settings object.
            XmlSerializer s = new XmlSerializer(typeof(int));
            using (FileStream fs = new FileStream(iniTracePath, FileMode.Open))
            {
                _traceCount = (int)s.Deserialize(fs);
            }
        }

        /// <summary>
        /// xmlからパラメータを取得します
        /// </summary>
        public void SetParamFromXmlFile()
        {
            // Any exception is swallowed, so a failed load leaves whatever was already built, for
            // example default parameters and default chart settings if deserialization throws.
            try
            {
                //ここでまず初期化
                _saveParam = new xlmSaveParam();
                _saveParam.SetSaveParamInXml(_traceCount);

                _param = new BurstDetectionParameters[TraceData.CHANNEL_COUNT];
                for (int i = 0; i < TraceData.CHANNEL_COUNT; i++)
                    _param[i] = new BurstDetectionParameters();

                // Defaults are built before the file check, so callers always get a full chart
                // settings array even on a first run with no saved file.
                InitializeChart();

                string xmlPath = Application.UserAppDataPath + "\\BurstIni.xml";
                // With no saved file, the default per-channel parameters and chart settings built
                // above are kept.
                if (!File.Exists(xmlPath))
                    return;

                XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(xlmSaveParam));
                using (FileStream fs = new System.IO.FileStream(xmlPath, System.IO.FileMode.Open))
                {
                    _saveParam = (xlmSaveParam)s.Deserialize(fs);
                }

                // Replaces the default per-channel array with the deserialized one.
                _param = _saveParam.Param;
                GetChartParam();
                GetBatchExportParams(_mainForm);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Overwrites any earlier count (FileMode.Create); the count written here must match the
        /// one passed to WriteParamToXmlFile, or the flat chart arrays will be read back with the
        /// wrong stride.
        /// </summary>
        public void WriteTraceCountToXmlFile(int traceCount)
        {
            string xmlPath = Application.UserAppDataPath + "\\BurstTraceIni.xml";
            XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(int));
            System.IO.FileStream fs = new System.IO.FileStream(xmlPath, System.IO.FileMode.Create);
            s.Serialize(fs, traceCount);
            fs.Close();
        }

        /// <summary>
        /// Saves the main form's detection parameters, chart settings for the first traceCount
        /// traces, and batch-export settings, replacing any earlier BurstIni.xml.
        /// </summary>
        public void WriteParamToXmlFile(int traceCount)
        {
            _saveParam = new xlmSaveParam();
            _saveParam.SetSaveParamInXml(traceCount);
            _saveParam.Param = _mainForm.DetectionParam;

            SetChartParam(traceCount);
            SetBatchExportParams(_mainForm);

            string xmlPath = Application.UserAppDataPath + "\\BurstIni.xml";
            XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(xlmSaveParam));
            System.IO.FileStream fs = new System.IO.FileStream(xmlPath, System.IO.FileMode.Create);
            s.Serialize(fs, _saveParam);
            fs.Close();
        }

        /// <summary>
        /// Flattens [ch, chart, trace] into one index in loop order, that is (ch*5 +
        /// chart)*traceCount + trace; with traceCount 3, channel 1, chart 2, trace 0 the entry goes
        /// to slot (1*5+2)*3+0 = 21. GetChartParam reads back with the same order and must use the
        /// same trace count.
        /// </summary>
        void SetChartParam(int traceCount)
        {
            int iteration = 0;

            for (int ch = 0; ch < TraceData.CHANNEL_COUNT; ch++)
            {
                for (int chart = 0; chart < 5; chart++)
                {
                    for (int trace = 0; trace < traceCount; trace++)
                    {
                        _saveParam.XTitleFont[iteration] = GetFontData(_mainForm.ChartDisplayParams[ch, chart, trace].XTitleFont);
                        _saveParam.YTitleFont[iteration] = GetFontData(_mainForm.ChartDisplayParams[ch, chart, trace].YTitleFont);
                        _saveParam.XLabelFont[iteration] = GetFontData(_mainForm.ChartDisplayParams[ch, chart, trace].XLabelFont);
                        _saveParam.YLabelFont[iteration] = GetFontData(_mainForm.ChartDisplayParams[ch, chart, trace].YLabelFont);
                        _saveParam.TitleFont[iteration] = GetFontData(_mainForm.ChartDisplayParams[ch, chart, trace].TitleFont);

                        _saveParam.LineColor[iteration] = GetColorData(_mainForm.ChartDisplayParams[ch, chart, trace].LineColor);
                        _saveParam.LineWidth[iteration] = _mainForm.ChartDisplayParams[ch, chart, trace].LineWidth;
                        _saveParam.MerkerColor[iteration] = GetColorData(_mainForm.ChartDisplayParams[ch, chart, trace].MarkerColor);
                        _saveParam.MerkerWidth[iteration] = _mainForm.ChartDisplayParams[ch, chart, trace].MakerWidth;
                        _saveParam.ColomnColor[iteration] = GetColorData(_mainForm.ChartDisplayParams[ch, chart, trace].ColomnColor);
                        _saveParam.ColomnWidth[iteration] = _mainForm.ChartDisplayParams[ch, chart, trace].ColomnWidth;
                        _saveParam.BGColor[iteration] = GetColorData(_mainForm.ChartDisplayParams[ch, chart, trace].BgColor);
                        // Only Column is kept as such; every other series type is stored as the
                        // string "Line".
                        _saveParam.ChartType[iteration] = (_mainForm.ChartDisplayParams[ch, chart, trace].ChartType == SeriesChartType.Column) ? "Column" : "Line";

                        _saveParam._xMax[iteration] = _mainForm.ChartDisplayParams[ch, chart, trace].ChartMinMax._xMax;
                        _saveParam._xMin[iteration] = _mainForm.ChartDisplayParams[ch, chart, trace].ChartMinMax._xMin;
                        _saveParam._yMax[iteration] = _mainForm.ChartDisplayParams[ch, chart, trace].ChartMinMax._yMax;
                        _saveParam._yMin[iteration] = _mainForm.ChartDisplayParams[ch, chart, trace].ChartMinMax._yMin;
                        iteration++;
                    }
                }
            }
        }

        /// <summary>
        /// Copies each export option from the main form's BatchExportManager into the save
        /// container; GetBatchExportParams does the reverse, field for field.
        /// </summary>
        void SetBatchExportParams(MainForm mainForm)
        {
            BatchExportManager manager = mainForm.BatchExportManager;
            _saveParam.m_saveFolderPath = manager.SaveFolderPath;
            _saveParam.m_exportTraceMode = manager.ExportTraceMode;
            _saveParam.m_imageFormat = manager.ImageFormat;

            _saveParam.m_isSpikesImageSaved = manager.IsSpikesImageSaved;
            _saveParam.m_spikesImagePostfix = manager.SpikesImagePostfix;

            _saveParam.m_isNumBurstsImageSaved = manager.IsNumBurstsImageSaved;
            _saveParam.m_numBurstsImagePostfix = manager.NumBurstsImagePostfix;

            _saveParam.m_isNumSpikesImageSaved = manager.IsNumSpikesImageSaved;
            _saveParam.m_numSpikesImagePostfix = manager.NumSpikesImagePostfix;
     
            _saveParam.m_isIBIImageSaved = manager.IsIBIImageSaved;
            _saveParam.m_ibiImagePostfix = manager.IbiImagePostfix;

            _saveParam.m_isDurationImageSaved = manager.IsDurationImageSaved;
            _saveParam.m_durationImagePostfix = manager.DurationImagePostfix;

            _saveParam.m_isNumBurstsSaved = manager.IsNumBurstsSaved;
            _saveParam.m_numBurstsPostfix = manager.NumBurstsPostfix;

            _saveParam.m_isNumSpikesSaved = manager.IsNumSpikesSaved;
            _saveParam.m_numSpikesPostfix = manager.NumSpikesPostfix;

            _saveParam.m_isIBISaved = manager.IsIBISaved;
            _saveParam.m_ibiPostfix = manager.IbiPostfix;

            _saveParam.m_isDurationSaved = manager.IsDurationSaved;
            _saveParam.m_durationPostfix = manager.DurationPostfix;

            _saveParam.m_isInformationSaved = manager.IsInformationSaved;
            _saveParam.m_informationPostfix = manager.InformationPostfix;
        }

        void InitializeChart()
        {
            // Every channel, all five charts and all MAX_TRACE_COUNT traces get a default entry,
            // not just the saved trace count.
            _chartDisplayParams = new ChartDisplayParam[TraceData.CHANNEL_COUNT, 5, MAX_TRACE_COUNT];
            for (int ch = 0; ch < TraceData.CHANNEL_COUNT; ch++)
            {
                for (int chart = 0; chart < 5; chart++)
                {
                    for (int trace = 0; trace < MAX_TRACE_COUNT; trace++)
                    {
                        _chartDisplayParams[ch, chart, trace] = new ChartDisplayParam(chart, trace);
                    }
                }
            }
        }

        /// <summary>
        /// Restores only the first _traceCount traces per channel and chart, walking the flat
        /// arrays in the same order that SetChartParam wrote them; later traces keep the defaults
        /// from InitializeChart.
        /// </summary>
        void GetChartParam()
        {
            int iteration = 0;

            for (int ch = 0; ch < TraceData.CHANNEL_COUNT; ch++)
            {
                for (int chart = 0; chart < 5; chart++)
                {
                    for (int trace = 0; trace < _traceCount; trace++)
                    {
                        _chartDisplayParams[ch, chart, trace].XTitleFont = SetFont(_saveParam.XTitleFont[iteration]);
                        _chartDisplayParams[ch, chart, trace].YTitleFont = SetFont(_saveParam.YTitleFont[iteration]);
                        _chartDisplayParams[ch, chart, trace].XLabelFont = SetFont(_saveParam.XLabelFont[iteration]);
                        _chartDisplayParams[ch, chart, trace].YLabelFont = SetFont(_saveParam.YLabelFont[iteration]);
                        _chartDisplayParams[ch, chart, trace].TitleFont = SetFont(_saveParam.TitleFont[iteration]);

                        _chartDisplayParams[ch, chart, trace].LineColor = SetColor(_saveParam.LineColor[iteration]);
                        _chartDisplayParams[ch, chart, trace].LineWidth = _saveParam.LineWidth[iteration];
                        _chartDisplayParams[ch, chart, trace].MarkerColor = SetColor(_saveParam.MerkerColor[iteration]);
                        _chartDisplayParams[ch, chart, trace].MakerWidth = _saveParam.MerkerWidth[iteration];
                        _chartDisplayParams[ch, chart, trace].ColomnColor = SetColor(_saveParam.ColomnColor[iteration]);
                        _chartDisplayParams[ch, chart, trace].ColomnWidth = _saveParam.ColomnWidth[iteration];
                        _chartDisplayParams[ch, chart, trace].BgColor = SetColor(_saveParam.BGColor[iteration]);
                        // Reverse of the save mapping: any stored string other than "Column"
                        // becomes a line chart.
                        _chartDisplayParams[ch, chart, trace].ChartType = (_saveParam.ChartType[iteration] == "Column") ? SeriesChartType.Column : SeriesChartType.Line;

                        _chartDisplayParams[ch, chart, trace].ChartMinMax._xMax = _saveParam._xMax[iteration];
                        _chartDisplayParams[ch, chart, trace].ChartMinMax._xMin = _saveParam._xMin[iteration];
                        _chartDisplayParams[ch, chart, trace].ChartMinMax._yMax = _saveParam._yMax[iteration];
                        _chartDisplayParams[ch, chart, trace].ChartMinMax._yMin = _saveParam._yMin[iteration];
                        iteration++;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only the font name, size and style, which is all SetFont needs to rebuild the
        /// font.
        /// </summary>
        FontData GetFontData(System.Drawing.Font font)
        {
            return new FontData() { FontName = font.Name, FontSize = font.Size, FontStyle = font.Style }; 
        }

        System.Drawing.Font SetFont(FontData fontData)
        {
            return new Font(fontData.FontName, fontData.FontSize, fontData.FontStyle);
        }

        /// <summary>
        /// Stores all four ARGB channels so that transparency survives a round trip through
        /// SetColor.
        /// </summary>
        ColorData GetColorData(System.Drawing.Color color)
        {
            return new ColorData() { A = color.A, R = color.R, G = color.G, B = color.B };
        }

        System.Drawing.Color SetColor(ColorData colorData)
        {
            return Color.FromArgb(colorData.A, colorData.R, colorData.G, colorData.B);
        }

        /// <summary>
        /// Pushes the restored export options back onto the main form's BatchExportManager,
        /// mirroring SetBatchExportParams.
        /// </summary>
        void GetBatchExportParams(MainForm mainForm)
        {
            BatchExportManager manager = mainForm.BatchExportManager;
            manager.SaveFolderPath = _saveParam.m_saveFolderPath;
            manager.ExportTraceMode = _saveParam.m_exportTraceMode;
            manager.ImageFormat = _saveParam.m_imageFormat;

            manager.IsSpikesImageSaved = _saveParam.m_isSpikesImageSaved;
            manager.SpikesImagePostfix = _saveParam.m_spikesImagePostfix;

            manager.IsNumBurstsImageSaved = _saveParam.m_isNumBurstsImageSaved;
            manager.NumBurstsImagePostfix = _saveParam.m_numBurstsImagePostfix;

            manager.IsNumSpikesImageSaved = _saveParam.m_isNumSpikesImageSaved;
            manager.NumSpikesImagePostfix = _saveParam.m_numSpikesImagePostfix;

             manager.IsIBIImageSaved = _saveParam.m_isIBIImageSaved;
             manager.IbiImagePostfix = _saveParam.m_ibiImagePostfix;

            manager.IsDurationImageSaved = _saveParam.m_isDurationImageSaved;
            manager.DurationImagePostfix = _saveParam.m_durationImagePostfix;

            manager.IsNumBurstsSaved = _saveParam.m_isNumBurstsSaved;
            manager.NumBurstsPostfix = _saveParam.m_numBurstsPostfix;

            manager.IsNumSpikesSaved = _saveParam.m_isNumSpikesSaved;
            manager.NumSpikesPostfix = _saveParam.m_numSpikesPostfix;

            manager.IsIBISaved = _saveParam.m_isIBISaved;
            manager.IbiPostfix = _saveParam.m_ibiPostfix;

            manager.IsDurationSaved = _saveParam.m_isDurationSaved;
            manager.DurationPostfix = _saveParam.m_durationPostfix;

            manager.IsInformationSaved = _saveParam.m_isInformationSaved;
            manager.InformationPostfix = _saveParam.m_informationPostfix;
        }
    }
}
