/// <summary>
/// XML解析器：AppStart只引用它的类型
/// </summary>
public class XMLParser
{
}
