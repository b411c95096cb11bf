// ConverterBase imports this namespace; nothing of it is used by the importers.
namespace WelreLio.Sys.Xml
{
}
