/*
 * Holds one crew member's species, position, condition and portrait frame. It can be built from
 * values or from comma-separated text and written back out as text. Changing its condition
 * triggers crew processing.
 */
using System;

namespace Game
{
    class CrewMember
    {
        public byte species;
        public byte position;
        public byte condition;
        public byte frame;

        public CrewMember(byte species, byte position)
        {
            this.species = species;
            this.position = position;
            this.condition = 0;

            frame = SpeciesUtil.GetRandomPortrait(species);
        }

        public CrewMember(byte species, byte position, byte condition)
        {
            this.species = species;
            this.position = position;
            this.condition = condition;

            frame = SpeciesUtil.GetRandomPortrait(species);
        }

        /// <summary>
        /// Parses species, position and condition from the first three comma-separated fields. If a
        /// field is missing, out of byte range or non-numeric, it prints a diagnostic and leaves
        /// that field and every later one, including frame, at zero.
        /// </summary>
        public CrewMember(string serialisedCrewMember)
        {
            string[] p = serialisedCrewMember.Split(',');

            try
            {
                species = byte.Parse(p[0]);
                position = byte.Parse(p[1]);
                condition = byte.Parse(p[2]);

                frame = SpeciesUtil.GetRandomPortrait(species);
            }
            catch (IndexOutOfRangeException)
            {
                DiagnosticUtil.Print("Index error trying to load old crew member");
            }
            catch (OverflowException)
            {
                DiagnosticUtil.Print("Overflow error trying to load old crew member");
            }
            catch (FormatException)
            {
                DiagnosticUtil.Print("Format error trying to load old crew member");
            }
        }

        public string Serialise()
        {
            // frame is not saved, so loading picks a new random portrait.
            return "crewMember:" + species + "," + position + "," + condition;
        }

        public void SetCondition(byte condition)
        {
            this.condition = condition;

            // Runs after the new condition is stored, so the processing sees it.
            CrewUtil.Process();
        }
    }
}
