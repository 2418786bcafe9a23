using System;  //for Enum's
using System.Collections.Generic;  //for IEnumerable<T>
using System.ComponentModel;  //for DescriptionAttribute
using System.Linq;  //for Enumerable
using System.Reflection;  //for FieldInfo
using System.Xml.Linq;  //for XElement, XAttribute
 
//you can add your own extension methods to some .Net Framework classes, including Enum's
public static class EnumExtensions {
    /// <summary>
    /// If the enum value has a DescriptionAttribute, its text is returned; otherwise the value's
    /// own name is.
    /// </summary>
    public static string toDescription(this Enum value) {
        /*
        	Using Reflection, hidden deep within the Framework,
        	is the means to retrieve the FieldInfo of the enum VALUE,
        	then retrieve DescriptionAttribute's on that FieldInfo.
        	The expression:
        	value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false)
        	retrieves the DescriptionAttribute[] on the FieldInfo,
        	which is just .Description (typeof(string))
    	*/
 
        DescriptionAttribute[] attributes = (DescriptionAttribute[])
        	(value.GetType().GetField(value.ToString())).GetCustomAttributes(typeof(DescriptionAttribute), false);
        return attributes.Length > 0 ? attributes[0].Description : value.ToString();
    }
	
	public static string toSpriteString(this Rank rank) {
		switch(rank) {
		case Rank.TopGun:
			return "rank4";
		case Rank.Warrior:
			return "rank3";
		case Rank.Pilot:
			return "rank2";
		case Rank.Cadet:
			return "rank1";
		default:
			// Any Rank added without a sprite mapping fails here when the rank panels are shown.
			throw new Exception("Unknown Rank");
		}
		
	}
}
