/*
 * Static helpers around XmlSerializer and XmlDocument. ToXml and FromXml convert objects to and
 * from XML strings, SaveXml and LoadXml wrap them with file IO and turn any failure into false or
 * null, and the read and edit helpers select nodes by XPath. In the node helpers an empty
 * attribute argument means the node's inner text and a non-empty one means that attribute's value.
 * Errors in ToXml, FromXml and the node helpers other than Read are rethrown as a plain Exception
 * with the original as InnerException; Insert, Update and Delete change the passed document in
 * place and return its InnerXml.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public static class XmlHelper
{
    /// <summary>
    /// Serializes with T as given at the call site, then overwrites the file; any serialization or
    /// IO error yields false instead of an exception.
    /// </summary>
    public static bool SaveXml<T>(string fileName, T obj)
    {
        try
        {
            File.WriteAllText(fileName, ToXml<T>(obj));
            return true;
        }
        catch
        {
            return false;
        }
    }
    public static bool SaveXml(string fileName, object obj, Type type)
    {

        try
        {
            File.WriteAllText(fileName, ToXml(obj, type));
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// 对象转xml
    /// </summary>
    public static string ToXml<T>(T obj)
    {
        // The serializer is built for the declared type T, not for obj.GetType().
        return ToXml(obj, typeof(T));
    }
    /// <summary>
    /// 对象转xml
    /// </summary>
    public static string ToXml(object obj, Type type)
    {
        XmlSerializer ser = null;
        StringBuilder sb = null;
        XmlWriterSettings xmlsettings = null;
        XmlWriter xmlwriter = null;
        try
        {
            ser = new XmlSerializer(type);
            sb = new StringBuilder();
            xmlsettings = new XmlWriterSettings();
            // No XML declaration is written, so the output starts at the root element.
            xmlsettings.OmitXmlDeclaration = true;
            // Output goes to a StringBuilder, so the bytes written to disk are chosen by
            // File.WriteAllText, not by this setting.
            xmlsettings.Encoding = System.Text.Encoding.UTF8;
            xmlsettings.Indent = true;
            xmlsettings.IndentChars = "\t";
            xmlwriter = XmlWriter.Create(sb, xmlsettings);
            ser.Serialize(xmlwriter, obj);
            // Close flushes the writer into sb; reading sb before this could miss buffered output.
            xmlwriter.Close();
            return sb.ToString();
        }
        catch (Exception e)
        {
            // The wrapper keeps only the message and the original as InnerException, so callers
            // catching a specific exception type must inspect InnerException.
            throw new Exception(e.Message, e);
        }
        finally
        {
            ser = null;
            sb = null;
            xmlsettings = null;
            xmlwriter = null;
        }

    }



    /// <summary>
    /// 加载Xml文件的内容
    /// </summary>
    /// <typeparam name="T">目标类型</typeparam>
    /// <param name="xmlFile">Xml文件名</param>
    /// <returns>转换到的对象</returns>
    public static T LoadXml<T>(string xmlFile) where T : class
    {
        // Returns null when the file is missing or unreadable or the XML does not match T; the
        // where T : class constraint is what allows the null.
        try
        {
            // ReadAllText detects the encoding from a byte-order mark, falling back to UTF-8.
            string xml = File.ReadAllText(xmlFile);
            return FromXml<T>(xml);
        }
        catch
        {
            return null;
        }

    }
    /// <summary>
    /// 加载Xml文件的内容
    /// </summary>
    /// <typeparam name="T">目标类型</typeparam>
    /// <param name="xmlFile">Xml文件名</param>
    /// <returns>转换到的对象</returns>
    public static object LoadXml<T>(string xmlFile, Type type)
    {
        try
        {
            // Here the target type comes from the type argument and the result must be cast by the
            // caller; the file is read as UTF-8 unless a byte-order mark says otherwise.
            string xml = File.ReadAllText(xmlFile, Encoding.UTF8);
            return FromXml(xml, type);
        }
        catch
        {
            return null;
        }

    }

    /// <summary>
    /// 将xml转换为对象
    /// </summary>
    public static T FromXml<T>(string xml)
    {
        return (T)FromXml(xml, typeof(T));
    }
    /// <summary>
    /// 将xml转换为对象
    /// </summary>
    public static object FromXml(string xml, Type type)
    {
        XmlSerializer ser = null;
        XmlDocument doc = null;
        XmlReader reader = null;
        try
        {
            ser = new XmlSerializer(type);
            doc = new XmlDocument();
            // A null XmlResolver stops the document from fetching external DTDs or entities while
            // parsing.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            // The serializer reads from the parsed tree through XmlNodeReader rather than from the
            // raw string.
            reader = new XmlNodeReader(doc);
            object obj = ser.Deserialize(reader);
            reader.Close();
            return obj;
        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
        finally
        {
            ser = null;
            doc = null;
            reader = null;
        }

    }



    /// <summary>
    /// 读取属性或值
    /// </summary>
    /// <param name="path">文件路径</param>
    /// <param name="node">节点</param>
    /// <param name="attribute">属性</param>
    /// <returns>返回相应的值</returns>
    public static string Read(string path, string node, string attribute)
    {
        // Starts from an empty string and returns it unchanged on any failure: missing file, no
        // node for the path, missing attribute or a null attribute argument.
        string value = string.Empty;
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            XmlNode xn = doc.SelectSingleNode(node);
            // e.g. node "/config/item" with attribute "" gives the element's text; with "id" it
            // gives that attribute's value.
            value = attribute.Equals(string.Empty) ? xn.InnerText : xn.Attributes[attribute].Value;
        }
        catch
        {
        }
        return value;
    }


    /// <summary>
    /// 获取一个节点的属性或值
    /// </summary>
    /// <param name="doc">XmlDocument对象</param>
    /// <param name="node">节点路径</param>
    /// <param name="attribute">属性</param>
    /// <returns>字符串</returns>
    public static string ReadValue(XmlDocument doc, string node, string attribute)
    {
        string value = string.Empty;
        try
        {
            // A null or childless document returns empty, and so does no matching node, but a
            // matched node lacking the attribute throws.
            if (doc == null || doc.ChildNodes.Count <= 0)
            {
                return string.Empty;
            }
            XmlNode xn = doc.SelectSingleNode(node);
            if (xn != null)
            {
                value = attribute.Equals(string.Empty) ? xn.InnerText : xn.Attributes[attribute].Value;
            }
        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
        return value;
    }

    /// <summary>
    /// 获取一个节点的属性或值
    /// </summary>
    /// <param name="xmlNode">XmlNode对象</param>
    /// <param name="node">节点路径</param>
    /// <param name="attribute">属性</param>
    /// <returns>字符串</returns>
    public static string ReadValue(XmlNode xmlNode, string node, string attribute)
    {
        string value = string.Empty;
        try
        {
            // Only a node with children is searched, so a childless node returns empty even for a
            // path such as "." that would select itself.
            if (xmlNode == null || xmlNode.ChildNodes.Count <= 0)
            {
                return string.Empty;
            }
            // A path without a leading slash is evaluated relative to xmlNode; one starting with
            // "/" searches from the document root.
            XmlNode xn = xmlNode.SelectSingleNode(node);
            if (xn != null)
            {
                value = attribute.Equals(string.Empty) ? xn.InnerText : xn.Attributes[attribute].Value;
            }
        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
        return value;
    }

    /// <summary>
    /// 获取一组节点的属性或值
    /// </summary>
    /// <param name="doc">XmlDocument对象</param>
    /// <param name="node">节点路径</param>
    /// <param name="attribute">属性</param>
    /// <returns>List<string></returns>
    public static List<string> ReadValues(XmlDocument doc, string node, string attribute)
    {
        // The list is never null: a null or childless document or no match gives an empty list,
        // while one matched node without the attribute throws for the whole call.
        List<string> values = new List<string>();
        try
        {
            if (doc == null || doc.ChildNodes.Count <= 0)
            {
                return values;
            }
            XmlNodeList list = doc.SelectNodes(node);
            if (list != null && list.Count > 0)
            {
                foreach (XmlNode xn in list)
                {
                    string value = attribute.Equals(string.Empty) ? xn.InnerText : xn.Attributes[attribute].Value;
                    values.Add(value);
                }
            }
        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
        return values;
    }

    /// <summary>
    /// Joins the same values as ReadValues with commas; e.g. "a" and "b" give "a,b".
    /// </summary>
    public static string ReadValuesX(XmlDocument doc, string node, string attribute)
    {
        string values = string.Empty;
        try
        {
            if (doc == null || doc.ChildNodes.Count <= 0)
            {
                return string.Empty;
            }
            XmlNodeList list = doc.SelectNodes(node);
            if (list != null && list.Count > 0)
            {
                foreach (XmlNode xn in list)
                {
                    string value = attribute.Equals(string.Empty) ? xn.InnerText : xn.Attributes[attribute].Value;
                    values = values + value + ",";
                }
            }
            // TrimEnd drops every trailing comma, so trailing empty values vanish too: "a" then ""
            // builds "a,," and returns "a".
            values = values.TrimEnd(",".ToCharArray());
        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
        return values;
    }


    /// <summary>
    /// 获取一组节点的属性或值
    /// </summary>
    /// <param name="xmlNode">XmlNode对象</param>
    /// <param name="node">节点路径</param>
    /// <param name="attribute">属性</param>
    /// <returns>List<string></returns>
    public static List<string> ReadValues(XmlNode xmlNode, string node, string attribute)
    {
        // Same as the XmlDocument overload, but the path is evaluated against xmlNode, and a
        // childless node returns an empty list.
        List<string> values = new List<string>();
        try
        {
            if (xmlNode == null || xmlNode.ChildNodes.Count <= 0)
            {
                return values;
            }
            XmlNodeList list = xmlNode.SelectNodes(node);
            if (list != null && list.Count > 0)
            {
                foreach (XmlNode xn in list)
                {
                    string value = attribute.Equals(string.Empty) ? xn.InnerText : xn.Attributes[attribute].Value;
                    values.Add(value);
                }
            }
        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
        return values;
    }
    public static string ReadValuesX(XmlNode xmlNode, string node, string attribute)
    {
        string values = string.Empty;
        try
        {
            if (xmlNode == null || xmlNode.ChildNodes.Count <= 0)
            {
                return values;
            }
            XmlNodeList list = xmlNode.SelectNodes(node);
            if (list != null && list.Count > 0)
            {
                foreach (XmlNode xn in list)
                {
                    string value = attribute.Equals(string.Empty) ? xn.InnerText : xn.Attributes[attribute].Value;
                    values = values + value + ",";
                }
            }
            // As in the XmlDocument overload, all trailing commas are removed, taking trailing
            // empty values with them.
            values = values.TrimEnd(",".ToCharArray());
        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
        return values;
    }
    /// <summary>
    /// 返回指定XML的节点
    /// </summary>
    /// <param name="doc">XmlDocument对象</param>
    /// <param name="node">节点路径</param>
    /// <param name="attribute">属性</param>
    /// <returns>XmlNode</returns>
    public static XmlNode ReadNode(XmlDocument doc, string node, string attribute)
    {
        // Returns the first node matching the path, or null for a null or childless document or no
        // match.
        XmlNode value = null;
        try
        {
            if (doc == null || doc.ChildNodes.Count <= 0)
            {
                return value;
            }
            value = doc.SelectSingleNode(node);

        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
        return value;
    }

    /// <summary>
    /// 返回指定XML的节点列表
    /// </summary>
    /// <param name="doc">XmlDocument对象</param>
    /// <param name="node">节点路径</param>
    /// <param name="attribute">属性</param>
    /// <returns>XmlNodeList</returns>
    public static XmlNodeList ReadNodes(XmlDocument doc, string node, string attribute)
    {
        // Returns all nodes matching the path; null only for a null or childless document,
        // otherwise a list that may be empty.
        XmlNodeList values = null;
        try
        {
            if (doc == null || doc.ChildNodes.Count <= 0)
            {
                return values;
            }
            values = doc.SelectNodes(node);

        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
        return values;

    }

    /// <summary>
    /// 对xml指定节点进行插入操作
    /// </summary>
    /// <param name="doc">XmlDocument对象</param>
    /// <param name="node">指定的节点路径</param>
    /// <param name="element">子节点，为空时则在指定节点上添加属性节点</param>
    /// <param name="value">子节点的值或添加属性的值</param> 
    /// <param name="attributes">属性，子节点的属性或添加属性节点的属性</param>
    public static string Insert(XmlDocument doc, string node, string element, string value, Hashtable attributes)
    {
        // With an empty element the attributes are set on the node at the path itself; otherwise a
        // new child element is built and appended. When the path matches nothing, the first use of
        // the node throws and the error is rethrown wrapped.
        try
        {
            //指定一个节点 
            XmlNode xn = doc.SelectSingleNode(node);
            //判断是否增加节点
            if (element.Equals(string.Empty))
            {
                // With no element and no attributes nothing changes, and the method just returns
                // the current InnerXml.
                if (attributes != null && attributes.Count > 0)
                {
                    XmlElement xe1 = (XmlElement)xn;
                    // Keys and values are written with ToString; SetAttribute replaces an existing
                    // attribute of the same name, and Hashtable gives no fixed order.
                    foreach (DictionaryEntry att in attributes)
                    {
                        //设置该节点某个属性 
                        xe1.SetAttribute(att.Key.ToString(), att.Value.ToString());
                    }
                }
            }
            else
            {
                //创建一个节点 
                XmlElement xe1 = doc.CreateElement(element);
                if (attributes != null && attributes.Count > 0)
                {
                    foreach (DictionaryEntry att in attributes)
                    {
                        //设置该节点某个属性 
                        xe1.SetAttribute(att.Key.ToString(), att.Value.ToString());
                    }
                }
                // InnerText is set after the attributes; it replaces child content only, not
                // attributes.
                xe1.InnerText = value;
                //将该节点作为某个节点的子节点
                xn.AppendChild(xe1);
            }
            // InnerXml is the whole document as one string; it is not re-indented the way ToXml
            // output is.
            return doc.InnerXml;
        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
    }

    /// <summary>
    /// 对xml指定节点进行修改操作
    /// </summary>
    /// <param name="doc">XmlDocument对象</param>    
    /// <param name="node">节点路径</param> 
    /// <param name="attribute">属性</param> 
    /// <param name="value">值</param>    
    public static string Update(XmlDocument doc, string node, string attribute, string value)
    {

        // The path must select an element: another node kind fails the cast, and no match fails
        // when the node is used; both are rethrown wrapped.
        try
        {
            //指定一个节点 
            XmlNode xn = doc.SelectSingleNode(node);
            //转换元素
            XmlElement xe = (XmlElement)xn;

            // Setting InnerText replaces all children, including child elements, with one text
            // node; SetAttribute adds the attribute when it is absent.
            if (attribute.Equals(string.Empty))
            {
                //设置文本节点 
                xe.InnerText = value;
            }
            else
            {
                //设置该节点某个属性 
                xe.SetAttribute(attribute, value);
            }
            return doc.InnerXml;
        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
    }

    /// <summary>
    /// 删除结点或属性
    /// </summary>
    /// <param name="node">节点路径</param>
    public static string Delete(XmlDocument doc, string node, string attribute)
    {
        try
        {
            //指定一个节点 
            XmlNode xn = doc.SelectSingleNode(node);
            // The cast happens before the branch, so the path must select an element even when the
            // whole node is removed.
            XmlElement xe = (XmlElement)xn;

            if (attribute.Equals(string.Empty))
            {
                // Removes the node and its subtree from its parent; for the root element the
                // parent is the document.
                xn.ParentNode.RemoveChild(xn);
            }
            else
            {
                // RemoveAttribute does nothing when the attribute is absent.
                xe.RemoveAttribute(attribute);
            }
            return doc.InnerXml;
        }
        catch (Exception e)
        {
            throw new Exception(e.Message, e);
        }
    }
}
