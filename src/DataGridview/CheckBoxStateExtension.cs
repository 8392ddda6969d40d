/*
 * Treats each CheckBoxState as a check group plus a visual slot, so one part can be tested or
 * changed while the other is kept. The predicates test enum ranges or the remainder mod 4. The
 * setters go through SetModulo to change the slot or SetQuotient to change the group. Both map the
 * enum onto 0..11 with Decompose and back with Restore.
 */
using System.Windows.Forms.VisualStyles;

namespace AlvaLix.WinFormControl.DataGridview
{
    public static class CheckBoxStateExtension
    {
        #region predicate

        /// <summary>
        /// The enum runs Unchecked 1..4, Checked 5..8, Mixed 9..12, so each group is a contiguous
        /// range.
        /// </summary>
        public static bool IsExactUnchecked( this CheckBoxState state ) { return state >= CheckBoxState.UncheckedNormal && state <= CheckBoxState.UncheckedDisabled; }
        public static bool IsExactChecked( this CheckBoxState state ) { return state >= CheckBoxState.CheckedNormal && state <= CheckBoxState.CheckedDisabled; }
        public static bool IsExactMixed( this CheckBoxState state ) { return state >= CheckBoxState.MixedNormal && state <= CheckBoxState.MixedDisabled; }
        
        /// <summary>
        /// Within each group the order is Normal, Hot, Pressed, Disabled, so the raw value mod 4
        /// gives 1, 2, 3, 0, e.g. CheckedDisabled 8 % 4 == 0.
        /// </summary>
        public static bool IsDisabled( this CheckBoxState state ) { return ( int )state % 4 == 0; }
        public static bool IsNormal( this CheckBoxState state ) { return ( int )state % 4 == 1; }
        public static bool IsHot( this CheckBoxState state ) { return ( int )state % 4 == 2; }
        public static bool IsPressed( this CheckBoxState state ) { return ( int )state % 4 == 3; }

        #endregion

        #region setter

        /// <summary>
        /// Slots after Decompose are 0 normal, 1 hot, 2 pressed, 3 disabled; clearing any of them
        /// falls back to slot 0, normal.
        /// </summary>
        public static CheckBoxState SetDisabled( this CheckBoxState state, bool value ) { return SetModulo( state, value, 3, 0 ); }
        public static CheckBoxState SetNormal( this CheckBoxState state, bool value ) { return SetModulo( state, value, 0, 0 ); }
        public static CheckBoxState SetHot( this CheckBoxState state, bool value ) { return SetModulo( state, value, 1, 0 ); }
        public static CheckBoxState SetPressed( this CheckBoxState state, bool value ) { return SetModulo( state, value, 2, 0 ); }

        /// <summary>
        /// Groups are 0 unchecked, 1 checked, 2 mixed; clearing Unchecked moves to checked, while
        /// clearing Checked or Mixed moves to unchecked.
        /// </summary>
        public static CheckBoxState SetUnchecked( this CheckBoxState state, bool value ) { return SetQuotient( state, value, 0, 1 ); }
        public static CheckBoxState SetChecked( this CheckBoxState state, bool value ) { return SetQuotient( state, value, 1, 0 ); }
        public static CheckBoxState SetMixed( this CheckBoxState state, bool value ) { return SetQuotient( state, value, 2, 0 ); }

        #endregion

        #region implementation

        /// <summary>
        /// Returns the state unchanged when it already matches the request. Otherwise it rebuilds
        /// the state with the same group, e.g. CheckedHot 6 gives rest 5, quotient 1, mod 1, and
        /// SetDisabled(true) yields 4*1+3+1 = 8, CheckedDisabled.
        /// </summary>
        public static CheckBoxState SetModulo( this CheckBoxState state, bool value, int trueModulo, int falseModulo )
        {
            var rest = Decompose( state );
            var quotient = rest / 4;
            var mod = rest % 4;

            if ( mod == trueModulo && value )
                return state;
            if ( mod != trueModulo && !value )
                return state;

            return Restore( quotient, value ? trueModulo : falseModulo );
        }

        /// <summary>
        /// Clearing a group the state is not in returns it unchanged, so SetUnchecked(false) on a
        /// mixed state keeps it mixed.
        /// </summary>
        public static CheckBoxState SetQuotient( this CheckBoxState state, bool value, int trueQuotient, int falseQuotient )
        {
            var rest = Decompose( state );
            var quotient = rest / 4;
            var mod = rest % 4;

            if ( quotient == trueQuotient && value )
                return state;
            if ( quotient != trueQuotient && !value )
                return state;

            return Restore( value ? trueQuotient : falseQuotient, mod );
        }

        /// <summary>
        /// Shifts the 1-based enum to 0-based, so that /4 and %4 split group and slot; Restore is
        /// its inverse.
        /// </summary>
        private static int Decompose( CheckBoxState value ) { return (int)value - 1; }

        private static CheckBoxState Restore( int quotient, int mod ) { return (CheckBoxState) ( 4 * quotient + mod + 1 ); }

        #endregion
    }
}
