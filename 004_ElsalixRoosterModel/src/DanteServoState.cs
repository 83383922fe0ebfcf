namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Values are implicit from 0, so FAULTY is 0 and NONE is 6. NUM_SERVO_STATES (7) therefore
    /// counts every state and bounds any index by state.
    /// </summary>
    enum DanteServoState
    {
        /** The clock is faulty, Dante is unlocked. */
        CONMON_AUDINATE_SERVO_STATE_FAULTY = 0,
        /** The clock is being reset, Dante is unlocked. */
        CONMON_AUDINATE_SERVO_STATE_RESET,
        /** The clock is syncing, Dante is unlocked. */
        CONMON_AUDINATE_SERVO_STATE_SYNCING,
        /** The clock is synced, Dante is locked. */
        CONMON_AUDINATE_SERVO_STATE_SYNC,
        /** The state of the clock is unknown. */
        CONMON_AUDINATE_SERVO_STATE_UNKNOWN,
        /** Resetting the clock delay, Dante is unlocked. */
        CONMON_AUDINATE_SERVO_STATE_DELAY_RESET,
        /// <summary>
        /// NUM_SERVO_STATES is fixed at 7, so adding a state before it requires raising that value.
        /// </summary>
        CONMON_AUDINATE_SERVO_STATE_NONE,
        /** The number of valid servo states. */
        CONMON_AUDINATE_NUM_SERVO_STATES  = 7 // must be last
    };
}
