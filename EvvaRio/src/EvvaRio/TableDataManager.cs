/*
 * Reads game tables kept as XML documents, each an xml root holding Element rows keyed by an ID
 * child, and turns rows into objects of any type by reflection. All state is static, so every
 * TableDataManager instance shares the loaded documents, the set of documents to save and the
 * per-type object cache. GetDocument loads each file once through Load and marks it for saving.
 * Find and Search query documents with XPath and cache converted rows. AddData merges rows,
 * ReplaceData overwrites a whole file, and Flush writes flagged documents through Save.
 */
namespace EvvaRio
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml;
    using System.Reflection;
    using UnityEngine;

    /// <summary>
    /// テーブルデータを管理するクラス
    /// </summary>
    public class TableDataManager : DataManager
    {
        /// <summary>
        /// XMLノード名
        /// </summary>
        protected static string sRootNode = "xml";
        protected static string sItemNode = "Element";
        /// <summary>
        /// Every row needs this child: Find, Search and AddData read it to identify and cache rows.
        /// </summary>
        protected static string sIdNode = "ID";
        /// <summary>
        /// Optional row child read by AddData: "A" or absent adds or replaces, "D" deletes.
        /// ConvertNode also visits it, but a name containing "-" can match no C# member, so it is
        /// skipped there.
        /// </summary>
        protected static string sControlNode = "TDM-Control";

        /// <summary>
        /// XMLドキュメント格納辞書
        /// </summary>
        protected static Dictionary<string, XmlDocument> sDocuments = new Dictionary<string, XmlDocument>();

        /// <summary>
        /// 更新したデータのファイル一覧格納辞書
        /// </summary>
        protected static Dictionary<string, bool> sModified = new Dictionary<string, bool>();

        /// <summary>
        /// 型ごとのIDキャッシュディクショナリ
        /// </summary>
        protected static Dictionary<Type, Dictionary<string, object>> sCached =
            new Dictionary<Type, Dictionary<string, object>>();

        /// <summary>
        /// XMLドキュメントを返す
        /// </summary>
        /// <param name="iName"></param>
        /// <returns></returns>
        protected XmlDocument GetDocument(string iName)
        {
            // Each file is parsed at most once; later calls return the same shared document,
            // including changes not yet flushed.
            if (!sDocuments.ContainsKey(iName))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the XML are not
                // fetched.
                doc.XmlResolver = null;
                byte[] data = Load(DataType.TABLE, iName);
                // An empty load yields a new document holding only the declaration and an empty
                // xml root, so AddData can append rows to a table that does not exist yet.
                if (data.Length == 0)
                {
                    XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                    XmlElement xml = doc.CreateElement(sRootNode);
                    doc.AppendChild(dec);
                    doc.AppendChild(xml);
                }
                else
                {
                    string xmlString = Encoding.UTF8.GetString(data);
                    doc.LoadXml(xmlString);
                }
                sDocuments.Add(iName, doc);

                //保存時に同じドキュメントを読み込むのを防ぐ
                SetModified(iName);
            }
            return sDocuments[iName];
        }

        /// <summary>
        /// 更新情報更新
        /// </summary>
        /// <param name="iName"></param>
        protected void SetModified(string iName)
        {
            if (sModified.ContainsKey(iName))
            {
                sModified[iName] = true;
            }
            else
            {
                sModified.Add(iName, true);
            }
        }

        /// <summary>
        /// XMLドキュメントの保存
        /// </summary>
        public void Flush()
        {
            // Values are only ever set to true by SetModified, so each document loaded or changed
            // since the last Flush is written, whether or not its content changed.
            foreach (var pair in sModified)
            {
                string name = pair.Key;
                bool modified = pair.Value;

                if (!modified)
                {
                    continue;
                }

                // InnerXml of the document includes the declaration, and the text is saved as
                // UTF-8 bytes.
                Save(DataType.TABLE, name, Encoding.UTF8.GetBytes(sDocuments[name].InnerXml));
            }
            // Documents stay loaded after saving and only the flags are dropped, so a later Flush
            // writes nothing until another load or AddData.
            sModified.Clear();
        }

        /// <summary>
        /// ファイル全体を書き換える
        /// </summary>
        /// <param name="iName"></param>
        /// <param name="iData"></param>
        public void ReplaceData(string iName, string iData)
        {
            //以前にキャッシュしたドキュメントは削除
            if (sDocuments.ContainsKey(iName))
            {
                sDocuments.Remove(iName);
            }
            //ドキュメントが保持している更新フラグは削除
            if (sModified.ContainsKey(iName))
            {
                sModified.Remove(iName);
            }
            //メモリの再確保をするために、ディクショナリのキャッシュもクリアする
            sCached.Clear();
            // The text is saved as given, without parsing, so the next GetDocument reloads this
            // file from storage and marks it for saving again.
            Save(DataType.TABLE, iName, Encoding.UTF8.GetBytes(iData));
        }

        /// <summary>
        /// ファイルにデータ追加
        /// </summary>
        /// <param name="iName"></param>
        /// <param name="iData"></param>
        public void AddData(string iName, string iData)
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            // The incoming text must be a whole XML document; only the Element rows directly under
            // its xml root are read.
            xml.LoadXml(iData);

            XmlDocument save = GetDocument(iName);

            string rootPath = "/" + sRootNode;
            string itemPath = rootPath + "/" + sItemNode;
            // As in Find, numeric IDs are compared as numbers and other IDs as quoted strings.
            string condition = itemPath + "[" + sIdNode + "={0}]";
            string textCondition = itemPath + "[" + sIdNode + "='{0}']";

            XmlNode root = save.SelectSingleNode(rootPath);
            XmlNodeList list = xml.SelectNodes(itemPath);
            for (int i = 0; i < list.Count; i++)
            {
                XmlNode item = list[i];

                // Every incoming row needs an ID child.
                string id = item.SelectSingleNode(sIdNode).InnerXml;
                XmlNode controlNode = item.SelectSingleNode(sControlNode);

                // Control values other than "A" and "D" leave the stored row untouched.
                string control = controlNode != null ? controlNode.InnerXml : "A"; //指定なしの場合は追加

                int numeric;
                // For example, ID "7" gives /xml/Element[ID=7] and ID "sword" gives
                // /xml/Element[ID='sword'].
                XmlNode find = save.SelectSingleNode(string.Format(int.TryParse(id, out numeric) ? condition : textCondition, id));
                if (find == null)
                {
                    // A delete for an ID that is not present does nothing.
                    if (control == "A")
                    {
                        XmlNode add = save.ImportNode(item, true);
                        root.AppendChild(add);
                    }
                }
                else
                {
                    if (control == "A")
                    {
                        // Replacing the children keeps the existing element in place, so row order
                        // in the file does not change.
                        find.InnerXml = item.InnerXml;
                    }
                    else if (control == "D")
                    {
                        root.RemoveChild(find);
                    }
                }
            }

            // As in ReplaceData, the cached rows are dropped so Find reads the changed rows.
            sCached.Clear();
            SetModified(iName);
        }

        /// <summary>
        /// Cacheの持つディクショナリを返す
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <returns></returns>
        protected Dictionary<string, object> GetCacheDictionary<T_TYPE>()
        {
            // Cached rows are keyed by target type and then by ID text, not by file name, so two
            // files read into the same type share one entry per ID. Each type's inner dictionary
            // is created on first use.
            Type keyType = typeof(T_TYPE);

            if (!sCached.ContainsKey(keyType))
            {
                sCached.Add(keyType, new Dictionary<string, object>());
            }
            return sCached[keyType];
        }

        /// <summary>
        /// IDキャッシュあるかどうか
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <param name="iID"></param>
        /// <returns></returns>
        protected bool HasCache<T_TYPE>(string iID)
        {
            Dictionary<string, object> cached = GetCacheDictionary<T_TYPE>();
            return cached.ContainsKey(iID);
        }

        /// <summary>
        /// 指定したInstanceをCacheから返す
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <param name="iID"></param>
        /// <returns></returns>
        protected T_TYPE GetCache<T_TYPE>(string iID)
        {
            Dictionary<string, object> cached = GetCacheDictionary<T_TYPE>();
            return (cached.ContainsKey(iID)) ? (T_TYPE)cached[iID] : default(T_TYPE);
        }

        /// <summary>
        /// 指定したIDのインスタンスをCacheセットする
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <param name="iID"></param>
        /// <param name="iInstance"></param>
        protected void SetCache<T_TYPE>(string iID, object iInstance)
        {
            Dictionary<string, object> cached = GetCacheDictionary<T_TYPE>();
            // Add throws on an ID already cached for the type, which is why Find and Search check
            // HasCache first.
            cached.Add(iID, iInstance);
        }

        /// <summary>
        /// IDで指定したデータを返す
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <param name="iName"></param>
        /// <param name="iID"></param>
        /// <returns></returns>
        public T_TYPE Find<T_TYPE>(string iName, string iID)
        {
            //キャッシュのチェック
            if (HasCache<T_TYPE>(iID))
            {
                // A cached result is returned without touching iName, so once an ID is cached for
                // this type the file name no longer matters.
                return GetCache<T_TYPE>(iID);
            }

            XmlDocument doc = GetDocument(iName);
            string rootPath = "/" + sRootNode;
            string itemPath = rootPath + "/" + sItemNode;

            string search = string.Empty;
            int id = 0;
            // With a numeric ID the XPath compares numbers, so "12" also matches a stored "012";
            // other IDs match only the exact text.
            if (!int.TryParse(iID, out id))
            {
                //文字列
                search = itemPath + "[" + sIdNode + "='{0}']";
            }
            else
            {
                //数値
                search = itemPath + "[" + sIdNode + "={0}]";
            }

            XmlNode item = doc.SelectSingleNode(string.Format(search, iID));
            if (item == null)
            {
                // A missing row is not cached, so every later Find for that ID searches the
                // document again.
                return default(T_TYPE);
            }

            T_TYPE result = ConvertNode<T_TYPE>(item);

            SetCache<T_TYPE>(iID, result);

            return result;
        }

        /// <summary>
        /// item全体を返す
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <param name="iName"></param>
        /// <returns></returns>
        public List<T_TYPE> Search<T_TYPE>(string iName)
        {
            return Search<T_TYPE>(iName, null);
        }

        /// <summary>
        /// 指定した条件の要素を返す
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <param name="iName"></param>
        /// <param name="iCondition"></param>
        /// <returns></returns>
        public List<T_TYPE> Search<T_TYPE>(string iName, string iCondition)
        {
            XmlDocument doc = GetDocument(iName);

            List<T_TYPE> list = new List<T_TYPE>();

            string rootPath = "/" + sRootNode;
            string itemPath = rootPath + "/" + sItemNode;
            // iCondition is inserted as an XPath predicate, e.g. "ID>3" gives /xml/Element[ID>3];
            // null or empty returns every row.
            string condition = string.IsNullOrEmpty(iCondition) ? itemPath : itemPath + "[" + iCondition + "]";

            XmlNodeList itemList = doc.SelectNodes(condition);
            foreach (XmlNode item in itemList)
            {
                // A row whose ID is already cached for this type is returned as the cached object
                // rather than read again.
                string id = item.SelectSingleNode(sIdNode).InnerXml;

                T_TYPE result = default(T_TYPE);
                //キャッシュのチェック
                if (HasCache<T_TYPE>(id))
                {
                    result = GetCache<T_TYPE>(id);
                }
                else
                {
                    result = ConvertNode<T_TYPE>(item);
                    SetCache<T_TYPE>(id, result);
                }

                list.Add(result);
            }
            return list;
        }

        /// <summary>
        /// ノードからインスタンスを作成する
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <param name="iNode"></param>
        /// <returns></returns>
        protected T_TYPE ConvertNode<T_TYPE>(XmlNode iNode)
        {
            Type type = typeof(T_TYPE);

            // T_TYPE needs a public parameterless constructor.
            T_TYPE instance = Activator.CreateInstance<T_TYPE>();

            // Each child element is matched by its name against the type's public members, and
            // children with no match are skipped.
            foreach (XmlNode param in iNode.ChildNodes)
            {
                string propertyName = param.Name;
                string converted = param.InnerText;

                // Lookup order is a public method named "Set" plus the child name, which receives
                // the raw text, then a public property, then a public field. For example,
                // <ID>3</ID> with an int field ID has ChangeType turn "3" into 3.
                MethodInfo method = type.GetMethod("Set" + propertyName);
                PropertyInfo property = type.GetProperty(propertyName);
                FieldInfo field = type.GetField(propertyName);

                if (method != null)
                {
                    try
                    {
                        method.Invoke(instance, new object[] { converted });
                    }
                    catch (Exception e)
                    {
                        // A failing setter or conversion is logged and skipped; that member keeps
                        // its default and the rest of the row is still read.
                        GameDebug.Log(propertyName + " -> " + e.Message);
                    }
                }
                else if (property != null)
                {
                    try
                    {
                        property.SetValue(
                            instance,
                            Convert.ChangeType(converted, property.PropertyType),
                            null);
                    }
                    catch (Exception e)
                    {
                        GameDebug.Log(propertyName + " -> " + e.Message);
                    }
                }
                else if (field != null)
                {
                    try
                    {
                        field.SetValue(
                            instance,
                            Convert.ChangeType(converted, field.FieldType));
                    }
                    catch (Exception e)
                    {
                        GameDebug.Log(propertyName + " -> " + e.Message);
                    }
                }
            }
            return instance;
        }
    }
}
