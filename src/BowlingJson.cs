using System;
using JALNEDOR.Json;

/// <summary>
/// The server's answers.
/// </summary>
public class BowlingJson {

	/// <summary>The answer to a log post; the server sends an empty object.</summary>
	[Serializable]
	public class LoginJson : JsonBase {
	}
}
