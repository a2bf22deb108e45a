using System.Xml.Serialization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents an action method.
    /// </summary> 
    [XmlInclude(typeof(AuxiliaryAdditionMethod))]
    [XmlInclude(typeof(LevelingMethod))]
    [XmlInclude(typeof(MessageMethod))]
    [XmlInclude(typeof(InputValueMethod))]
    [XmlInclude(typeof(AgitationMethod))]
    [XmlInclude(typeof(ExcessTitrantAdditionMethod))]
    public class ActionMethod : Method
    {
        /// <summary>
        /// Message to be displayed to the user
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Equalses the specified obj.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>
        /// True in case of equality.
        /// </returns>
        public override bool Equals(object obj)
        {
            var theOther = obj as ActionMethod;
            if (theOther == null)
            {
                return false;
            }
            bool isSameObject = base.Equals(obj);
            isSameObject &= EqualityHelper.AreEquals(this.Message, theOther.Message);
            return isSameObject;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hashcode.</returns>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.Message);
            return hashCode;
        }        
    }
}
