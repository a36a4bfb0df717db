/*
 * One parameter of a node; RiempiDatiCan writes the lowest nb bytes of VALO.
 */
using System;

namespace LORDEZO.Core.Protocolls.HW.CANOpen
{
    public class Par
    {
        public Int16 IDX;
        public Int16 SUB_IDX;
        public Int16 nb;
        public int VALO;
    }
}
