// Replaces the page's localStorage with the backup. The original functions are used, so the restore
// is not reported back as a change.
(function () {
    var backup = JSON.parse(backupLocalStorage);
    Storage.prototype.clear.call(localStorage);
    for (var key in backup) {
        Storage.prototype.setItem.call(localStorage, key, backup[key]);
    }
})();
