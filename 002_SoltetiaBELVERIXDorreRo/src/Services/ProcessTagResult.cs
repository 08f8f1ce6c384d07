/*
 * Carries a tag-processing outcome and the bag it concerns in two read-only fields; the
 * result-only constructor, like default(ProcessTagResult), leaves Bag null, so Bag can be non-null
 * only when the two-argument constructor was given one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Soltetia.BELVERIX.MessageHandler;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public struct ProcessTagResult
    {
        public readonly ProcessTagResultEnum Result;
        public readonly BELVERIXBagData Bag;

        public ProcessTagResult(ProcessTagResultEnum result, BELVERIXBagData bag){
            this.Result = result;
            this.Bag = bag;
        }

        public ProcessTagResult(ProcessTagResultEnum result)
        {
            this.Result = result;
            this.Bag = null;
        }
    }
}
