/*
 * Defines the one-letter gender codes and, once per type, builds a list pairing each code with a
 * display label. The list order is Unknown, Male, Female, Neutral, and every call returns that
 * same instance.
 */
using System.Collections.Generic;
using TelroVo.Legal.Mobile.Models.Common;

namespace TelroVo.Legal.Entities.Identities
{
    public static class GenderConst
    {
        public const string GENDER_MALE = "M";
        public const string GENDER_FEMALE = "F";
        public const string GENDER_UNDEFINED = "U";
        public const string GENDER_NEUTRAL = "N";

        private static readonly IList<CodeDescriptionDto<string>> GenderList;

        static GenderConst()
        {
            GenderList = new List<CodeDescriptionDto<string>>();

            CodeDescriptionDto<string> item = new CodeDescriptionDto<string>(GENDER_UNDEFINED, "Unknown");
            GenderList.Add(item);

            item = new CodeDescriptionDto<string>(GENDER_MALE, "Male");
            GenderList.Add(item);

            item = new CodeDescriptionDto<string>(GENDER_FEMALE, "Female");
            GenderList.Add(item);

            item = new CodeDescriptionDto<string>(GENDER_NEUTRAL, "Neutral");
            GenderList.Add(item);
        }

        public static IList<CodeDescriptionDto<string>> GetGenderList()
        {
            // Callers get the shared list itself, so any item they add or remove is seen by every
            // later caller.
            return GenderList;
        }
    }
}
