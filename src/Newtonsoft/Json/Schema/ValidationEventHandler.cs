using Newtonsoft.Json.Utilities;

namespace Newtonsoft.Json.Schema
{
    /// <summary>
    /// Represents a method that will handle JSON schema validation events and the <see cref="ValidationEventArgs"/>.
    /// </summary>
    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}
