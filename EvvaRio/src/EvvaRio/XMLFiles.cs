/*
 * Keeps the stored XML tables in step with the text assets under Resources/XML. The index table
 * "xmlfiles" lists each table's file name as XMLFile rows. UpdateXmlFiles replaces the stored
 * index from its asset, reads the list back through Search, replaces each listed table from its
 * own asset and finally flushes. New TableDataManager instances can be created freely, because its
 * state is static and shared.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvvaRio
{
    /// <summary>
    /// XMLFile
    /// </summary>
    public class XMLFile
    {
        /// <summary>
        /// ID
        /// </summary>
        public int ID;

        /// <summary>
        /// XMLファイル名
        /// </summary>
        public string FileName;
    }

    public class XMLFiles
    {
        /// <summary>
        /// XML名
        /// </summary>
        private string FileName;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XMLFiles()
        {
            FileName = "xmlfiles";
        }

        /// <summary>
        /// リストを返す
        /// </summary>
        /// <returns></returns>
        public List<XMLFile> GetList()
        {
            //テーブルマネージャーのインスタンス取得
            TableDataManager tdm = new TableDataManager();

            // Each row fills XMLFile's public fields ID and FileName from its same-named child
            // elements.
            List<XMLFile> result = tdm.Search<XMLFile>(FileName);
            return result;
        }

        /// <summary>
        /// XMLファイルを更新する
        /// </summary>
        public void UpdateXmlFiles()
        {
            //テーブルマネージャーのインスタンス取得
            var tdm = new TableDataManager();

            var asset = Resources.Load("XML/" + FileName) as TextAsset;
            // If the index asset is missing, the stored index is kept and its list is used.
            UpdateTable(asset);

            List<XMLFile> list = GetList();
            if (list == null)
            {
                return;
            }

            //XMLファイルに記載してあるデータ群の更新
            for (int i = 0; i < list.Count; i++)
            {
                asset = Resources.Load("XML/" + list[i].FileName) as TextAsset;
                if (asset == null)
                {
                    // A listed file without an asset is logged and keeps its stored copy.
                    GameDebug.Log("Null!: " + list[i].FileName);
                    continue;
                }

                // ReplaceData saves each table at once; the Flush that follows writes the
                // documents still flagged, such as the index that GetList loaded.
                tdm.ReplaceData(list[i].FileName, asset.text);
            }

            //XMLファイル保存
            tdm.Flush();
        }

        public void UpdateTable(TextAsset iAsset)
        {
            if (iAsset == null)
            {
                return;
            }

            var tdm = new TableDataManager();
            tdm.ReplaceData(FileName, iAsset.text);
        }
    }
}
