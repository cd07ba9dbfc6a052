/*
 * Enumerates command identifiers, numbered implicitly from 0 to 3 in declaration order.
 */
namespace FSComp
{
    public enum CommandID
    { 
        /// <summary>
        /// Value 0, so a default or unassigned CommandID equals this member.
        /// </summary>
        COMMAND_ID_SET_PARAMETER,
        COMMAND_ID_START_ALLOCATION,
        COMMAND_ID_CREATE_IMAGE,
        COMMAND_ID_UNKNOWN
    }

 
}
