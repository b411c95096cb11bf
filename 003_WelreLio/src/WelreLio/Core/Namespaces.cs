// Namespaces that the importers import and use nothing from.

namespace WelreLio.Core.ApplicationContext
{
}

namespace WelreLio.Core.Database
{
}

namespace WelreLio.Core.Exceptions
{
}

namespace WelreLio.Core.Model.Exceptions
{
}

namespace WelreLio.Core.FileSystem.Encryption
{
}

namespace WelreLio.Core.Poco
{
}
