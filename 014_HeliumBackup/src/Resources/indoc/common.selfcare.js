// Tells the selfcare pages that the backup add-on is installed.
document.documentElement.setAttribute("data-helium-backup", "installed");
