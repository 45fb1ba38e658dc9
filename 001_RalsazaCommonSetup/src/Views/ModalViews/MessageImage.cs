namespace Ralsaza.Common.Setup.Views.ModalViews
{
    /// <summary>
    /// Chooses the icon shown in modal message windows. The cancel confirmation uses Question.
    /// </summary>
    public enum MessageImage
    {
        /// <summary>None
        /// 
        /// </summary>
        None,
        /// <summary>Info
        /// 
        /// </summary>
        Info,
        /// <summary>Question
        /// 
        /// </summary>
        Question,
        /// <summary>Warning
        /// 
        /// </summary>
        Warning,
        /// <summary>Error
        /// 
        /// </summary>
        Error
    }
}
