/*
 * Groups a list of UpdateDto changes under one type string and a timestamp with its offset.
 */
using System;
using System.Collections.Generic;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class UpdateSetDto
    {
        public string Type { get; set; }
        public DateTimeOffset TimeStamp { get; set; }
        public List<UpdateDto> Updates { get; set; }

    }
}
