// Settings of the in-document scripts; the add-on sets httpPrefix and heliumBackupHost after this runs.
var httpPrefix = "https://";
var heliumBackupHost = "";
