using BelleNor;

// Usage: <file or folder> <zip file> <unzip folder>
Report("zip", await ZipHelpers.CreateEntryFromAnyAsync(args[0], args[1]));
// This runs even when zipping failed; a failure then shows up as an unzip error.
Report("unzip", ZipHelpers.Unzip(args[1], args[2]));

static void Report(string job, (bool success, Exception error) result) {
    // Only read error on failure, because it is null on success.
    string text = job + ": " + (result.success ? "success" : result.error.Message);
    Log.Upis_u_log(text, Environment.UserName);
    Console.WriteLine(text);
}
