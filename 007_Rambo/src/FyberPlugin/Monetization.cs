/*
 * Declares enums for a user's connection type and profile attributes. No explicit numbers are
 * given, so each enum's members count up from zero in the order listed.
 */
namespace FyberPlugin
{
    public enum UserConnection { wifi, three_g }
    public enum UserEducation {other, none, high_school, in_college, some_college, associates, bachelors, masters, doctorate}
    public enum UserEthnicity {asian, black, hispanic, indian, middle_eastern, native_american, pacific_islander, white, other}
    public enum UserGender {male, female, other}
    public enum UserMaritalStatus {single, relationship, married, divorced, engaged}
    public enum UserSexualOrientation {straight, bisexual, gay, unknown}
}
