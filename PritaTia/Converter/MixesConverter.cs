/*
 * Converts mixture entities into MixtureWrapper records and stamps each one with the farm and
 * controller ids that the caller supplies. Callers reach the converter through one shared
 * instance, which is created the first time it is accessed.
 */
using System;
using System.Collections.Generic;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace PritaTia.Converter
{
    public class MixesConverter
    {
        private static MixesConverter _instance;
        public static MixesConverter Instance 
        { 
            get 
            { 
                // The converter holds no per-call state, so every caller can share the single
                // instance built on first access.
                if (_instance == null)
                {
                    _instance = new MixesConverter();
                }
                return _instance; 
            } 
        }

        /// <summary>
        /// Returns one record for each mixture in the input order; the farm and controller ids come from
        /// the arguments.
        /// </summary>
        public List<Wrapper.MixtureWrapper> GetMixtureWrappers(List<Mixes> mixes, int farmId, int processControllerId)
        {
            List<Wrapper.MixtureWrapper> result = new List<Wrapper.MixtureWrapper>();
            // An empty list gives an empty result, and a null list throws as soon as the foreach
            // starts. Each wrapper copies only the mixture's id and name.
            foreach (Mixes mix in mixes)
            {
                Wrapper.MixtureWrapper wrapper = new Wrapper.MixtureWrapper();
                wrapper.Id = mix.Id;
                wrapper.Name = mix.Name;
                wrapper.FarmId = farmId;
                wrapper.ProcessControllerId = processControllerId;
                result.Add(wrapper);
            }

            return result;
        }
    }
}
