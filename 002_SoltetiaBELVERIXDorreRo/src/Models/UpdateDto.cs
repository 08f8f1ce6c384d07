/*
 * One change record: a type string, an action from ActionEnum, and untyped current and previous
 * data objects.
 */
namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class UpdateDto
    {

        #region ActionEnum enum

        public enum ActionEnum
        {
            /// <summary>
            /// None is the value an Action has until it is set.
            /// </summary>
            None,
            Create,
            Update,
            Delete
        };

        #endregion

        public string Type { get; set; }
        public ActionEnum Action { get; set; }
        public object Data { get; set; }
        public object PrevData { get; set; }
    }
}
