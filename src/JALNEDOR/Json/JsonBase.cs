using System;

namespace JALNEDOR.Json {
    /// <summary>
    /// The base of every record that goes to or comes from the server as JSON.
    /// </summary>
    [Serializable]
    public class JsonBase {
    }
}
