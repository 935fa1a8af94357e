// Replaces the page's localStorage with the backup; the restore is not reported back as a change.
(function () {
    var backup = JSON.parse(backupLocalStorage);
    window.heliumRestoring = true;
    try {
        localStorage.clear();
        for (var key in backup) {
            localStorage.setItem(key, backup[key]);
        }
    } finally {
        window.heliumRestoring = false;
    }
})();
