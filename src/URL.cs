using System;

/// <summary>
/// The server's addresses, built on a base address that the setting BOWLING_LOG_URL points at.
/// </summary>
public class URL {

	public static string Base = Environment.GetEnvironmentVariable("BOWLING_LOG_URL") ?? "http://localhost:8080/";

	public static string InsertLogStage { get { return Base + "insert_log_stage"; } }

	public static string InsertLogDiamond { get { return Base + "insert_log_diamond"; } }
}
