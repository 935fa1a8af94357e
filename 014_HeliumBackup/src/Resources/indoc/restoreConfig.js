// The backup to restore, as JSON; the add-on sets backupLocalStorage after this runs.
var backupLocalStorage = "{}";
