// Loads the PrintOptionsBridge test helper the way start.js loads the module, and parses through it.
const path = require('node:path');

const bridgePath = path.join(__dirname, 'PrintOptionsBridge', 'bin', 'Debug', 'net10.0', 'PrintOptionsBridge');
const { PrintOptionsBridge } = require('node-api-dotnet/net10.0').require(bridgePath);

function parse(options) {
  const request = options === undefined ? { filePath: 'some.pdf' } : { filePath: 'some.pdf', options };
  return JSON.parse(PrintOptionsBridge.parsePrintParameters(request));
}

module.exports = { parse };
