/*
 * Describes one mothership by an owner id string and a list of structure levels; the owner can be
 * reassigned but the list reference cannot.
 */
using System;
using System.Collections.Generic;

namespace BriroTia
{
    public class MothershipVO
    {
        private String ownerid;
        /// <summary>
        /// Readonly fixes only the reference, so entries can still be added or removed through
        /// Structures.
        /// </summary>
        private readonly List<MothershipStructureLevelVO> structures;

        public MothershipVO(String ownerid, List<MothershipStructureLevelVO> structures)
        {
            this.ownerid = ownerid;
            this.structures = structures;
        }

        public String OwnerId
        {
            get { return ownerid; }
            set { ownerid = value; }
        }
        public List<MothershipStructureLevelVO> Structures          { get { return structures; } }
    }
}
