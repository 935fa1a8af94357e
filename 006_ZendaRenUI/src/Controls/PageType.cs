using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;

namespace ZendaRen.UI.Controls
{
    /// <summary>
    /// The pages available in the data wizard.
    /// </summary>
    public enum PageType
    {
        /// <summary>
        /// Values follow declaration order, so inserting a member shifts later values.
        /// </summary>
        MarkDataFields,
        ConfirmCollectData,
        CollectData,
        ShowData,
        SaveData,
        Licensing,
        Options,
        EditDataTag,
        Scheduler,
        NextElementTest
    }
}
